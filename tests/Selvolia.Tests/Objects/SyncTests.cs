/*
 * Tests the copy constructor, the IsSame comparison, the InitWith copy and the three-way Merge
 * that sync relies on. SyncTreatment subclasses Treatment to reach the protected InitWith and
 * Merge, and overrides MedicalType so that type mismatches can be provoked. Merge takes the
 * historical, server-updated and locally edited versions and keeps, for each property, whichever
 * side changed; when both sides changed, the server wins. One test reflects over the concrete
 * types in the Amc namespace that have a copy constructor, fills their properties with sample
 * values and expects each copy to be the same as its source.
 */
using System;
using System.Linq;
using System.Reflection;
using Selvolia.Medical;
using Selvolia.Medical.Objects;
using Xunit;

namespace Selvolia.Tests.Objects
{
    /// <summary>Copy, compare and three-way merge of entities as sync does.</summary>
    public class SyncTests
    {
        /// <summary>Reaches the protected InitWith and Merge, and can pose as another medical type.</summary>
        class SyncTreatment : Treatment
        {
            public SyncTreatment() { }
            public SyncTreatment(Treatment _rhs) : base(_rhs) { }
            public eMedicalType? PosedType;
            /// <summary>
            /// Returns PosedType when it is set, so an instance can claim to be another medical
            /// type while keeping Treatment's data.
            /// </summary>
            public override eMedicalType MedicalType { get { return PosedType ?? base.MedicalType; } }
            public bool CopyFrom(Treatment _rhs, bool _navigation, bool _medical, bool _timeStamps) { return InitWith(_rhs, _navigation, _medical, _timeStamps); }
            public void MergeOf(Treatment _historical, Treatment _updated, Treatment _edited) { Merge(_historical, _updated, _edited); }
        }

        static Treatment NewTreatment()
        {
            // Stamps and care fields are all set, so copies and merges have values to compare.
            return new Treatment
            {
                Id = Guid.NewGuid(), TimeStampDatas = new byte[] { 1 }, UserStamp = Guid.NewGuid(), TimeStamp = new DateTime(2024, 3, 1, 8, 0, 0),
                CareDurationType = eCareDurationType.Days, CareDuration = 10, CareComment = "pansement",
                CareBeginDate = new DateTime(2024, 3, 1), CareEndDate = new DateTime(2024, 3, 10)
            };
        }

        [Fact]
        public void A_treatment_is_copied_compared_and_merged_as_sync_does()
        {
            Treatment historical = NewTreatment();
            Assert.True(new Treatment(historical).IsSame(historical, true));

            var updated = new Treatment(historical) { CareDuration = 20 };
            var edited = new Treatment(historical) { CareComment = "injection", CareEndDate = new DateTime(2024, 3, 20) };
            // The merge target starts empty and is filled from the three versions, so even its Id
            // comes from them.
            var merged = new SyncTreatment();
            merged.MergeOf(historical, updated, edited);

            Assert.Equal(historical.Id, merged.Id);
            // Updated changed only the duration, and edited changed only the comment and the end
            // date, so both sets of changes survive.
            Assert.Equal(20, merged.CareDuration);
            Assert.Equal("injection", merged.CareComment);
            Assert.Equal(new DateTime(2024, 3, 20), merged.CareEndDate);
        }

        [Fact]
        public void Every_entity_copy_is_the_same_as_its_source()
        {
            // Selects concrete types in the same namespace as Amc that have a constructor taking
            // their own type, that is, the copy constructors under test.
            foreach (Type type in typeof(Amc).Assembly.GetTypes().Where(t => t.Namespace == typeof(Amc).Namespace && !t.IsAbstract && t.GetConstructor(new[] { t }) != null))
            {
                object source = Activator.CreateInstance(type);
                int i = 0;
                // Properties without a public setter, and those marked with sqlite-net's Ignore
                // attribute, are left at their defaults.
                foreach (PropertyInfo property in type.GetProperties().Where(p => p.SetMethod?.IsPublic == true && p.GetCustomAttribute<global::SQLite.IgnoreAttribute>() == null))
                {
                    // A nullable type gets a value of its underlying type. The counter gives each
                    // property a different string, date, byte or number, so a swapped pair of
                    // properties would show up.
                    object value = SampleValue(Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType, ++i);
                    if (value != null)
                        property.SetValue(source, value);
                }
                object copy = type.GetConstructor(new[] { type }).Invoke(new[] { source });
                // IsSame with true also checks identity and stamps; the type name is passed as the
                // failure message, so it names the class whose copy differs.
                Assert.True((bool)type.GetMethod("IsSame", new[] { type, typeof(bool) }).Invoke(copy, new[] { source, true }), type.Name);
            }
        }

        /// <summary>
        /// Returns a value that differs with the index for common column types, and null for any
        /// other type, which leaves that property unset. Enums take their last defined value, so
        /// when an enum has several members the first one is not used.
        /// </summary>
        static object SampleValue(Type _type, int _i)
        {
            if (_type == typeof(string)) return "v" + _i;
            if (_type == typeof(bool)) return true;
            if (_type == typeof(Guid)) return Guid.NewGuid();
            if (_type == typeof(DateTime)) return new DateTime(2020, 1, 1).AddDays(_i);
            if (_type == typeof(byte[])) return new[] { (byte)_i };
            if (_type.IsEnum) return Enum.GetValues(_type).Cast<object>().Last();
            // The index is converted to the property's numeric type; for example, 3 becomes 3m for
            // a decimal.
            if (_type.IsPrimitive || _type == typeof(decimal)) return Convert.ChangeType(_i, _type);
            return null;
        }

        [Fact]
        public void When_both_sides_changed_a_column_the_server_value_wins()
        {
            Treatment historical = NewTreatment();
            // Both sides change the comment, the end date and the user stamp, and the merge keeps
            // the server's updated values.
            var updated = new Treatment(historical) { CareComment = "serveur", CareEndDate = new DateTime(2024, 4, 1), UserStamp = Guid.NewGuid() };
            var edited = new Treatment(historical) { CareComment = "local", CareEndDate = new DateTime(2024, 5, 1), UserStamp = Guid.NewGuid() };
            var merged = new SyncTreatment();
            merged.MergeOf(historical, updated, edited);

            Assert.Equal("serveur", merged.CareComment);
            Assert.Equal(new DateTime(2024, 4, 1), merged.CareEndDate);
            Assert.Equal(updated.UserStamp, merged.UserStamp);
        }

        [Fact]
        public void IsSame_checks_identity_and_stamps_only_with_medical_properties()
        {
            Treatment source = NewTreatment();
            var other = new Treatment(source) { Id = Guid.NewGuid() };
            // A different Id is ignored when only data are compared but fails the full comparison.
            // A TimeStamp 250 ms later still counts as the same.
            Assert.True(other.IsSame(source, false));
            Assert.False(other.IsSame(source, true));

            var lessPrecise = new Treatment(source) { TimeStamp = source.TimeStamp.AddMilliseconds(250) };
            Assert.True(lessPrecise.IsSame(source, true));
            Assert.False(new Treatment(source) { CareBeginDate = source.CareBeginDate.AddDays(1) }.IsSame(source, false));
        }

        [Fact]
        public void InitWith_reports_only_the_changes_asked_for()
        {
            Treatment source = NewTreatment();
            var target = new SyncTreatment(source);
            // Copying an identical source reports no change. With the stamp flag false, the new
            // byte stamp is still copied but the user stamp is not, and no change is reported;
            // with the flag true, a new byte stamp counts as a change.
            Assert.False(target.CopyFrom(source, false, true, true));

            var restamped = new Treatment(source) { TimeStampDatas = new byte[] { 2 }, UserStamp = Guid.Empty };
            Assert.False(target.CopyFrom(restamped, false, true, false));
            Assert.Equal(new byte[] { 2 }, target.TimeStampDatas);
            Assert.Equal(source.UserStamp, target.UserStamp);
            Assert.True(target.CopyFrom(new Treatment(source) { TimeStampDatas = new byte[] { 3 } }, false, true, true));

            // With the medical flag false, a data change such as a null end date is still copied
            // and reported.
            Assert.True(target.CopyFrom(new Treatment(source) { CareEndDate = null }, false, false, false));
            Assert.Null(target.CareEndDate);

            Assert.True(target.CopyFrom(target, true, false, false));
        }

        [Fact]
        public void A_merge_keeps_a_local_edit_of_bytes_loaded_apart_and_a_copy_keeps_the_original_prescription()
        {
            // Only the edited side changed the signature bytes, so the merge keeps the local value
            // 2. Merge is reached through reflection because it is not public on Hp.
            var historical = new Hp { Signature = new byte[] { 1 } };
            var updated = new Hp(historical) { Signature = new byte[] { 1 } };
            var edited = new Hp(historical) { Signature = new byte[] { 2 } };
            var merged = new Hp();
            typeof(Hp).GetMethod("Merge", BindingFlags.Instance | BindingFlags.NonPublic, new[] { typeof(Hp), typeof(Hp), typeof(Hp) }).Invoke(merged, new object[] { historical, updated, edited });
            Assert.Equal(new byte[] { 2 }, merged.Signature);

            // The copy constructor keeps OriginalPrescriptionId, and clearing it makes IsSame fail
            // even without the full comparison.
            var prescription = new Prescription { OriginalPrescriptionId = Guid.NewGuid() };
            Assert.Equal(prescription.OriginalPrescriptionId, new Prescription(prescription).OriginalPrescriptionId);
            Assert.False(new Prescription(prescription) { OriginalPrescriptionId = null }.IsSame(prescription, false));
        }

        [Fact]
        public void Merging_or_comparing_across_medical_types_is_refused()
        {
            Treatment treatment = NewTreatment();
            // The subclass reports Rdv as its medical type, so comparing, merging or copying with
            // it throws InvalidOperationException.
            var posing = new SyncTreatment(treatment) { PosedType = eMedicalType.Rdv };

            Assert.Throws<InvalidOperationException>(() => treatment.IsSame(posing, true));
            Assert.Throws<InvalidOperationException>(() => new SyncTreatment().MergeOf(treatment, treatment, posing));
            Assert.Throws<InvalidOperationException>(() => new SyncTreatment().CopyFrom(posing, false, true, false));
        }
    }
}
