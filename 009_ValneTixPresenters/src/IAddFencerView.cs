/*
 * Person grid view that also takes single Person rows from AddPersonToGrid.
 */
using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
    public interface IAddFencerView : IHasPersonGridView
    {
        void AddPersonToGrid(Person per);
    }
}
