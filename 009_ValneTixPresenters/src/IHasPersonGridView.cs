using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
    /// <summary>
    /// A screen that lists people in a grid and lets the user edit one of them.
    /// </summary>
    public interface IHasPersonGridView
    {
        /// <summary>
        /// Opens the person editor; id is the person edited, or the new person's ID on return.
        /// </summary>
        bool EditPersonDetails(ref long id);
        /// <summary>
        /// arg is what the grid handed to OnEditPerson (its row).
        /// </summary>
        void UpdatePersonAfterEdit(Person per, object arg);
    }
}
