/*
 * Builds four small ODF messages on the base writer: DT_CONFIG with an event's bracket size, and
 * the venue-level DT_LOCAL_OFF, DT_KA and DT_LOCAL_ON. Each Create calls BeginMessage, then
 * optionally BeginCompetition and EndCompetition around its body, then EndMessage. Every
 * WriteStartElement must be matched by a WriteEndElement in reverse order, or the XML nesting
 * breaks. The three venue messages share a unit code made from "FEN", a dash run, the tournament's
 * VenueCode and a closing dash run.
 */
using System;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Model {
    public class DT_CONFIG : ODFMessage {
        public DT_CONFIG(IUnitOfWork uow, Tournament t) : base(uow, t) { }

        /// <summary>
        /// Writes Configs/Config/ExtendedConfig. The BRACKET_SIZE value comes from the base class's
        /// TableSizeToBracketItem, not the raw bracketSize.
        /// </summary>
        public void Create(FencingEvent ev, int bracketSize) {
            String unit = RSCBuilder.Build(ev);

            BeginMessage(ODFDocumentType.DT_CONFIG, unit, ev.DateAndTime);

            BeginCompetition();
            m_writer.WriteStartElement("Configs");

            m_writer.WriteStartElement("Config");
            m_writer.WriteAttributeString("Unit", unit);

            m_writer.WriteStartElement("ExtendedConfig");
            m_writer.WriteAttributeString("Type", "EC");
            m_writer.WriteAttributeString("Code", "BRACKET_SIZE");
            m_writer.WriteAttributeString("Value", TableSizeToBracketItem(bracketSize));
            // These three closes end ExtendedConfig, Config and Configs, innermost first.
            m_writer.WriteEndElement();

            m_writer.WriteEndElement();
            m_writer.WriteEndElement();

            EndCompetition();

            EndMessage();
        }
    }

    public class DT_LOCAL_OFF : ODFMessage {
        public DT_LOCAL_OFF(IUnitOfWork uow, Tournament t) : base(uow, t) { }

        public void Create() {
            // The venue code is placed between fixed dash runs. It must stay identical in the
            // three venue messages, which build it the same way.
            String odfUnit = "FEN-----------------------" + Tournament.ODFSettings.VenueCode + "-----";

            // Dated with today's date rather than an event time, because no event is involved.
            BeginMessage(ODFDocumentType.DT_LOCAL_OFF, odfUnit, DateTime.Today);

            // No competition body: this message is the header alone.
            EndMessage();
        }
    }

    public class DT_KA : ODFMessage {
        public DT_KA(IUnitOfWork uow, Tournament t) : base(uow, t) { }

        public void Create() {
            String odfUnit = "FEN-----------------------" + Tournament.ODFSettings.VenueCode + "-----";

            BeginMessage(ODFDocumentType.DT_KA, odfUnit, DateTime.Today);

            EndMessage();
        }
    }

    public class DT_LOCAL_ON : ODFMessage {
        public DT_LOCAL_ON(IUnitOfWork uow, Tournament t) : base(uow, t) { }

        public void Create() {
            String odfUnit = "FEN-----------------------" + Tournament.ODFSettings.VenueCode + "-----";

            BeginMessage(ODFDocumentType.DT_LOCAL_ON, odfUnit, DateTime.Today);

            BeginCompetition();

            m_writer.WriteStartElement("Config");
            // Fixed literal values, not read from settings.
            m_writer.WriteAttributeString("KADelay", "60");
            m_writer.WriteAttributeString("DelayOffSet", "180");
            m_writer.WriteEndElement();

            EndCompetition();

            EndMessage();
        }
    }

}
