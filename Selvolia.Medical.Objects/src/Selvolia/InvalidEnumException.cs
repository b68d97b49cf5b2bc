using System;

namespace Selvolia
{
    /// <summary>Thrown when a switch meets a value its enum was not expected to hold.</summary>
    public class InvalidEnumException<TEnum> : Exception
    {
        #region Constructors

        public InvalidEnumException(TEnum _value)
            : base(string.Format("Valeur {0} inattendue pour {1}", _value, typeof(TEnum).Name))
        {
        }

        #endregion
    }
}
