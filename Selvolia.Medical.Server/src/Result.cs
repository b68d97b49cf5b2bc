using Selvolia.Medical.Contract;
using System.Collections.Generic;


namespace Selvolia.Medical.Server
{
    /// <summary>
    /// Результат синхронизации(операций insert/update/delete) с сервером одной сущности.
    /// Содержит информацию об операции: успешность, id выполненной операции на клиенте и сервере 
    /// Также содержит "обычные" данные переданные клиентской стороной и (если добавлен) "обновленные" данные сервером т.е по факту (триггеры/ограничения и т.п) 
    /// хранимые в Items  
    /// </summary>
    /// <typeparam name="T">Тип сущности</typeparam>
    public abstract class Result<T> : Result
    {
        /// <summary>
        /// Items starts as an empty list, so HasUpdate and GetItemsCount can read Count before
        /// anything is added.
        /// </summary>
        public Result()
            : base()
        {
            Items = new List<T>();
        }

        protected override void AddFromCore(Result _from)
        {
            base.AddFromCore(_from);
            // The cast gives null when _from is not a Result<T>, and reading Items then throws, so
            // merge only results of the same entity type.
            Items.AddRange((_from as Result<T>).Items);
        }

        public List<T> Items
        {
            get;
            set;
        }

        /// <summary>
        /// Будет ли передано клиенту хотя бы части данных
        /// </summary>
        public sealed override bool HasUpdate
        {
            // True when the base reports an update or at least one record is held; sealed, so
            // subclasses cannot drop the record check.
            get { return base.HasUpdate || Items.Count > 0; }
        }

        public sealed override int GetItemsCount()
        {
            return this.Items.Count;
        }
    }
}
