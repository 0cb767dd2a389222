using System;

namespace JALNETRA.Domain.Enums
{

    /// <summary>
    /// This enum specify the delete step possible outcomes(Denied)
    /// </summary>
    [Serializable()]
    public enum ProjectStepDeleteStatus
    {
        /// <summary>
        /// Can't delete step the step class is not user's defined
        /// </summary>
        StepTypeDenied,
        /// <summary>
        /// This step is used for some work anyone.
        /// </summary>
        RealizedWork,
        /// <summary>
        /// Can't be deleted because this step is an main step
        /// </summary>
        MainStep,
        /// <summary>
        /// Can't be used in count this is a test
        /// </summary>
        Test,
        /// <summary>
        /// A header (root) step; same value as MainStep
        /// </summary>
        CantDeleteHeader = MainStep,
        /// <summary>
        /// A step of type H, P, R or E; same value as StepTypeDenied
        /// </summary>
        CantDeleteWorkProject = StepTypeDenied,
        /// <summary>
        /// Work was logged on the step; same value as RealizedWork
        /// </summary>
        CantDeleteWorkReg = RealizedWork,
        /// <summary>
        /// The step has tests; same value as Test
        /// </summary>
        CantDeleteTest = Test
    }
}
