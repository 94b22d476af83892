/*
 * Same shape as the fencer view: a person grid plus AddPersonToGrid.
 */
using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
    public interface IAddRefereeView : IHasPersonGridView
    {
        void AddPersonToGrid(Person per);
    }
}
