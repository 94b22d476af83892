using System.Collections.Generic;
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Picks the referees to use for the elimination bouts. RefsByPart holds one list of the
    /// ticked referees per part of the tableau; with bByPart false there is a single part.
    /// </summary>
    internal class SelectElimRefsByPartForm : CheckedItemsForm<Referee>
    {
        private readonly int m_numParts;

        public SelectElimRefsByPartForm(List<Referee> refs, Weapon weapon, ElimRefAssignmentSettings settings, bool bByPart)
            : base(Strings.RoundRefereesForm_Event_Referees, weapon.ToString(),
                   refs.Select(r => new ItemInList<Referee>(r, NameBuilder.BuildName(r, true))), refs)
        {
            m_numParts = bByPart ? System.Math.Max(1, settings.NumParts) : 1;
        }

        public List<List<Referee>> RefsByPart
        {
            get
            {
                // The ticked referees are dealt out in list order, one part after another.
                List<Referee> refs = CheckedValues;
                int perPart = (refs.Count + m_numParts - 1) / m_numParts;
                return Enumerable.Range(0, m_numParts)
                    .Select(p => refs.Skip(p * perPart).Take(perPart).ToList()).ToList();
            }
        }
    }
}
