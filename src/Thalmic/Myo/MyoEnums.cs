/*
 * Named values for the armband's arm, locking, pose, unlock, vibration and direction states.
 */
namespace Thalmic.Myo
{
    public enum Arm
    {
        Right = 0,
        Left = 1,
        Unknown = 2
    }

    public enum LockingPolicy
    {
        None = 0,
        Standard = 1
    }

    public enum Pose
    {
        Rest = 0,
        Fist = 1,
        WaveIn = 2,
        WaveOut = 3,
        FingersSpread = 4,
        DoubleTap = 5,
        /// <summary>
        /// Unknown lies outside the 0 to 5 range of detected poses, so scripts that start their
        /// last pose at Unknown treat the first real reading as a change.
        /// </summary>
        Unknown = 0xffff
    }

    public enum UnlockType
    {
        Timed = 0,
        Hold = 1
    }

    public enum VibrationType
    {
        Short = 0,
        Medium = 1,
        Long = 2
    }

    public enum XDirection
    {
        TowardWrist = 0,
        TowardElbow = 1,
        Unknown = 2
    }
}
