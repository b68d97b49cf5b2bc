#if !NETFX_CORE
#define UNCOMPATIBLE_SQLITE_BASICTYPE
#endif
using Selvolia.Data.Entity;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
#if !UNCOMPATIBLE_SQLITE_BASICTYPE
using Sqlite;
#endif

namespace Selvolia.Medical.Objects
{
    public static class IGenderExtension
    {
        public static bool IsMan(this IGender _person)
        {
            switch (_person.Gender)
            {
                case eGender.Male: return true;
                case eGender.Female: return false;
                default:
                    if (string.IsNullOrWhiteSpace(_person.SocialSecurityNumber))
                        return true;
                    return _person.SocialSecurityNumber.StartsWith("1") || _person.SocialSecurityNumber.StartsWith("3");
            }
        }

        public static void InitWith(this IGender _this, IGender _rhs)
        {
            _this.Gender = _rhs.Gender;
            IWithSocialSecurityNumberExtensions.InitWith(_this, _rhs);
        }
    }

    public static class IPlanningMatchableRdvExtension
    {
        public static ePlanningType DeterminePlanningType(this IPlanningMatchableRdv rdv, PlanningSlotParameter _planningSlots, bool usePermanency = true, eRdvCareLocationType? _defaultCareLocation = null)
        {
            eRdvCareLocationType? trueLocation = (rdv.CareLocation.HasValue ? rdv.CareLocation : _defaultCareLocation);
            if (!trueLocation.HasValue)
                throw new Exception("Le CareLocation n'est pas renseignée sur le rendez-vous");
            if (trueLocation.Value == eRdvCareLocationType.Cabinet && usePermanency)
                return ePlanningType.Permanency;
            else if (rdv.RdvDateTime.TimeOfDay >= _planningSlots.MorningStart && rdv.RdvDateTime.TimeOfDay < _planningSlots.AfternoonStart)
                return ePlanningType.Morning;
            else if (rdv.RdvDateTime.TimeOfDay >= _planningSlots.AfternoonStart && rdv.RdvDateTime.TimeOfDay < _planningSlots.EveningStart)
                return ePlanningType.Afternoon;
            else if (rdv.RdvDateTime.TimeOfDay >= _planningSlots.EveningStart)
                return ePlanningType.Evening;
            else
                throw new InvalidOperationException("L'heure n'est comprise dans aucune plage");
        }
    }


    public abstract class MedicalObject<T> : StructuredEntity<T>, IMedicalObject where T : MedicalObject<T>
    {
        #region Medical
        public abstract eMedicalType MedicalType { get; }
        public abstract bool ContainsHealthData { get; }

        public void AddSerialisation<TProperty>(System.Linq.Expressions.Expression<Func<T, TProperty>> _property)
        {
            if (_property.Body.NodeType== System.Linq.Expressions.ExpressionType.MemberAccess && _property.Body is System.Linq.Expressions.MemberExpression)
            {
                var me = _property.Body as System.Linq.Expressions.MemberExpression;
                base.AddSerialisation(me.Member.Name, () => me.Member.GetValue(this));
            }
            else
                throw new NotSupportedException("L'expression lambda n'est pas valide");
        }


        #endregion Medical
        protected override bool InitWith(T _entity, bool _includeNavigation, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool retvalue = base.InitWith(_entity, _includeNavigation, _includeMedicalProperties, _includeTimeStampChanges);
            this.CheckMedicalType(_entity);
            return retvalue;
        }

        protected override void Merge(T _historycalEntity, T _updatedEntity, T _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if (!(this.MedicalType == _historycalEntity.MedicalType && this.MedicalType == _updatedEntity.MedicalType)
                || !(this.MedicalType == _editedEntity.MedicalType))
                throw new InvalidOperationException(string.Format("Les entités n'ont pas le même Type ({0}, {1}, {2}, {3})",
                    this.MedicalType,
                    _historycalEntity.MedicalType,
                    _updatedEntity.MedicalType,
                    _editedEntity.MedicalType));
        }

        public override bool IsSame(T _entity, bool _includeMedicalProperties)
        {
            bool retvalue= base.IsSame(_entity, _includeMedicalProperties);
            this.CheckMedicalType(_entity);
            return retvalue;
        }

        #region IEntity
        eMedicalType IEntity<eMedicalType>.EnumType
        {
            get { return this.MedicalType; }
        }
        #endregion IEntity

        private void CheckMedicalType(T _entity)
        {
            if (! (this.MedicalType == _entity.MedicalType))
                throw new InvalidOperationException(string.Format("Les entités n'ont pas le même Type (this.{0} !=_entity.{1})", this.MedicalType, _entity.MedicalType));
        }
    }
}
