/*
 * Builds a room's tree-node title from a prefix, the room key zero-padded to two digits, a space
 * and the room name; for example prefix R, key 5 and name Hall give R05 Hall.
 */
using be.cyladex.nbtfile.doip;
using System.Collections.Generic;

namespace be.cyladex.belvevik.forms.Extensions
{
    public static class KeyValueEx
    {
        public static string GetTreeNodeTitle(this KeyValuePair<int, NBTTABLE.Room> room, string shortNameOfRoom)
        {
            return shortNameOfRoom + room.Key.ToString("00") + " " + room.Value.Name;
        }
    }
}
