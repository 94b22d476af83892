/*
 * Records a typed note about one fencer within an event. The event and fencer are set only by the
 * public constructor; the note text and its type can be changed later.
 */
using ValneTix.Common;
using JetBrains.Annotations;
using System;

namespace ValneTix.Model.Core
{
    public class AthleteNote : FTEntity
    {
        private FencingEvent m_event;
        private NoteType m_type;
        private Person m_fencer;
        private string m_note;

        [UsedImplicitly]
        protected AthleteNote()
        {
        }

        public AthleteNote(FencingEvent parentEvent, Person fen, NoteType type)
        {
            m_event = parentEvent;
            m_fencer = fen;
            m_type = type;
        }

        public virtual FencingEvent ParentEvent { get { return m_event; } }
        public virtual Person Fencer { get { return m_fencer; } }
        /// <summary>
        /// Every assigned note is passed through ClampLength with 250 before it is stored, so the
        /// property holds whatever that call returns.
        /// </summary>
        public virtual string Note { get { return m_note; } set { m_note = value.ClampLength(250); } }
        public virtual NoteType Type { get { return m_type; } set { m_type = value; } }
    }
}
