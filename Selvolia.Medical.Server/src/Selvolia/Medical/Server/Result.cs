namespace Selvolia.Medical.Server
{
    /// <summary>
    /// A sync result of one entity, whatever its type; <see cref="Result{T}"/> holds the records.
    /// </summary>
    public abstract class Result : ResultCommon
    {
        protected Result()
            : base()
        {
        }

        /// <summary>
        /// Merges another result into this one.
        /// </summary>
        public void AddFrom(Result _from)
        {
            AddFromCore(_from);
        }

        protected virtual void AddFromCore(Result _from)
        {
        }
    }
}
