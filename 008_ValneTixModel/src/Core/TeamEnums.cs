/*
 * Declares team position slots and team kinds.
 */
namespace ValneTix.Model.Core
{
    /// <summary>
    /// AltLeft sits at 3 and AltRight at 7, so Pos1 to Pos3 with AltLeft take 0 to 3, and Pos4 to
    /// Pos6 with AltRight take 4 to 7. AltLeft2 and AltRight2 are 8 and 9.
    /// </summary>
    public enum TeamPositions
    {
        Pos1,
        Pos2,
        Pos3,
        AltLeft,
        Pos4,
        Pos5,
        Pos6,
        AltRight,
        AltLeft2,
        AltRight2
    }

    public enum TeamType
    {
        None,
        Relay,
        MixedGender,
        DiscreteBout,
        VetWorlds,
        ABC,
        SixWeapon,
        DualMeet,
        ParaMixed,
        ParaRelay
    }
}
