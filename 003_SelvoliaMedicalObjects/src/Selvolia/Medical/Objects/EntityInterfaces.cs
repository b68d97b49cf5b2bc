using System;

namespace Selvolia.Medical.Objects
{
    public interface IWithSocialSecurityNumber
    {
        string SocialSecurityNumber { get; set; }
    }

    public static class IWithSocialSecurityNumberExtensions
    {
        public static void InitWith(this IWithSocialSecurityNumber _this, IWithSocialSecurityNumber _rhs)
        {
            _this.SocialSecurityNumber = _rhs.SocialSecurityNumber;
        }
    }

    /// <summary>A person whose sex is known from Gender or, failing that, from the social security number.</summary>
    public interface IGender : IWithSocialSecurityNumber
    {
        eGender Gender { get; set; }
    }

    public interface IWithBirthday
    {
    }

    /// <summary>An appointment that can be placed in a planning slot.</summary>
    public interface IPlanningMatchableRdv
    {
        eRdvCareLocationType? CareLocation { get; }

        DateTime RdvDateTime { get; }
    }

    /// <summary>Start times of the morning, afternoon and evening planning slots.</summary>
    public class PlanningSlotParameter
    {
        public TimeSpan MorningStart { get; set; }

        public TimeSpan AfternoonStart { get; set; }

        public TimeSpan EveningStart { get; set; }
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
