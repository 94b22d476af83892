/*
 * Extends the person-grid view contract with one call that adds a Person to the grid.
 */
using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
    public interface IPersonDatabaseView : IHasPersonGridView
    {
        void AddPersonToGrid(Person per);
    }
}
