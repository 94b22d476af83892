/*
 * Sorts Weapon values as Epee, Foil, Saber by their index in a fixed array.
 */
using System;
using System.Collections.Generic;

namespace ValneTix.Model.Core
{
    public class WeaponComparer : IComparer<Weapon>
    {
        public int Compare(Weapon x, Weapon y)
        {
            Weapon[] order = { Weapon.Epee, Weapon.Foil, Weapon.Saber };
            // Values missing from the array get -1 and sort first.
            int x1 = Array.IndexOf(order, x);
            int y1 = Array.IndexOf(order, y);
            return x1.CompareTo(y1);
        }
    }
}
