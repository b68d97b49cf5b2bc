using Selvolia.Medical.Contract;


namespace Selvolia.Medical.Server
{
	/// <summary>
	/// Результат синхронизации(операций insert/update/delete) с сервером одной сущности.
	/// Содержит "обычные" данные переданные клиентской стороной и (если добавлен) "обновленные" данные сервером т.е по факту (триггеры/ограничения и т.п) 
	/// </summary>
	public abstract class ResultCommon 
	{
		/// <summary>
		/// Each subclass reports how many records it carries.
		/// </summary>
		public abstract int GetItemsCount();


        /// <summary>
        /// Для фрагментации навание
        /// </summary>
        public eSplitStatus? SplitStatus { get; set; }


        /// <summary>
        /// будет ли передано хоть что-то клиенту
        /// </summary>
        public virtual bool HasUpdate
        {
            // Get-only auto-property with no setter here, so it stays false unless a subclass
            // overrides it.
            get;
        }

        protected ResultCommon()
        {
        }
    }
}
