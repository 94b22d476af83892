namespace ValneTix.Api.v1
{
    /// <summary>
    /// A simple fencer with KEY attribute Position
    /// </summary>
    public class VSMPoolFencer : VSMFencer
    {
        /// <summary>
        /// Fencer position in the pool
        /// </summary>
        public int Position { get; set; }
    }
}
