using System;
using System.Reflection;

namespace Selvolia
{
    /// <summary>Reads a property or field value through its MemberInfo, for MedicalObject.AddSerialisation.</summary>
    public static class ReflectionExtensions
    {
        #region Methods

        /// <summary>The value of a property or field on _target.</summary>
        public static object GetValue(this MemberInfo _member, object _target)
        {
            switch (_member)
            {
                case PropertyInfo property: return property.GetValue(_target);
                case FieldInfo field: return field.GetValue(_target);
                default: throw new NotSupportedException(string.Format("{0} n'est ni une propriété ni un champ", _member.Name));
            }
        }

        #endregion
    }
}
