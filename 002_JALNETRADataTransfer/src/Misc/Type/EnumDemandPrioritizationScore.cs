using System;

namespace JALNETRA.DataTransfer.Misc.Type
{
    /// <summary>
    /// Prioritization score ids as stored in PrioritizationItemScore.PrioritizationScoreId: the
    /// instance owner's ordering first, then the committee's.
    /// </summary>
    [Serializable]
    public enum EnumDemandPrioritizationScore
    {
        InstanceOwner = 1,
        Committee = 2
    }
}
