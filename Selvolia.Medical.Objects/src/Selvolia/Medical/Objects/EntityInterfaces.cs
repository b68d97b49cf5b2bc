using System;

namespace Selvolia.Medical.Objects
{
    /// <summary>An entity that holds a social security number, from which IGender reads the sex.</summary>
    public interface IWithSocialSecurityNumber
    {
        #region Properties

        string SocialSecurityNumber { get; set; }

        #endregion
    }

    /// <summary>Copies the social security number from one entity to another, for IGenderExtension.InitWith.</summary>
    public static class IWithSocialSecurityNumberExtensions
    {
        #region Methods

        public static void InitWith(this IWithSocialSecurityNumber _this, IWithSocialSecurityNumber _rhs)
        {
            _this.SocialSecurityNumber = _rhs.SocialSecurityNumber;
        }

        #endregion
    }

    /// <summary>A person whose sex is known from Gender or, failing that, from the social security number.</summary>
    public interface IGender : IWithSocialSecurityNumber
    {
        #region Properties

        eGender Gender { get; set; }

        #endregion
    }

    /// <summary>Marks an entity with a birthday, as Patient is.</summary>
    public interface IWithBirthday
    {
    }

    /// <summary>An appointment that can be placed in a planning slot.</summary>
    public interface IPlanningMatchableRdv
    {
        #region Properties

        eRdvCareLocationType? CareLocation { get; }

        DateTime RdvDateTime { get; }

        #endregion
    }

    /// <summary>Start times of the morning, afternoon and evening planning slots.</summary>
    public class PlanningSlotParameter
    {
        #region Properties

        public TimeSpan MorningStart { get; set; }

        public TimeSpan AfternoonStart { get; set; }

        public TimeSpan EveningStart { get; set; }

        #endregion
    }

    /// <summary>A row of the AMC convention or grouping normed tables.</summary>
    public interface IAmcGroupingConvention
    {
    }

    /// <summary>A stored file (media or document).</summary>
    public interface IMediaFile
    {
    }

    /// <summary>A stored file reachable through a file path.</summary>
    public interface IMediaFilePath
    {
    }
}
