/*
 * Fixed numeric choices for the separator placed between key-code groups.
 */
namespace X3ActivationLibrary.KeyCode.Types
{
    public enum GroupSeperatorEnum
    {
        Default = 0,
        Space = 1,
        Hyphen = 2,
        Comma = 3,
    }
}
