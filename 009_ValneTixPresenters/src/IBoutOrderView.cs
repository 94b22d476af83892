namespace ValneTix.Presenters
{
    /// <summary>
    /// Bout order screen of one pool.
    /// </summary>
    public interface IBoutOrderView
    {
        void AnnounceNoTeammateOrder(int minSize, int maxSize, bool bChair);
        bool ConfirmChangeToTeammateOrder();
        void AnnounceTeammateOrderNotSelected();
    }
}
