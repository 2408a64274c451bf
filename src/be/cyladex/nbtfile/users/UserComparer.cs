/*
 * Orders UserModel rows for sorting: null rows first, then by the chosen column, with the name as
 * the last resort. Proximity columns compare the nullable numbers of the underlying User, while
 * Generic compares a property descriptor's values and breaks ties by Name. Any exception while
 * comparing, including the one raised when both values are missing, is caught and turns into a
 * name comparison.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace be.cyladex.nbtfile.users
{
    public class UserComparer : IComparer<UserModel>
    {
        private UserPropertyColumnIndex columnIndex;
        private string propertyName;
        private System.ComponentModel.PropertyDescriptor property;
        public UserComparer(UserPropertyColumnIndex index)
        {
            columnIndex = index;
        }
        public UserComparer(PropertyDescriptor prop)
        {
            this.property = prop;
            // Generic with a descriptor; a null prop makes every comparison fall back to names.
            this.columnIndex = UserPropertyColumnIndex.Generic;
        }
        public UserComparer(string propertyName)
        {
            this.columnIndex = UserPropertyColumnIndex.Generic;
            this.propertyName = propertyName;
            // An unknown name yields a null descriptor, so rows are then compared only by name.
            this.property = TypeDescriptor.GetProperties(typeof(UserModel))[propertyName];
        }
        public int Compare(UserModel x, UserModel y)
        {
            if (x == null && y == null)
            {
                return 0;
            }
            if (x == null)
            {
                return -1;
            }
            if (y == null)
            {
                return 1;
            }
            return CompareUsers(x, y);
        }

        private int CompareUsers(UserModel a, UserModel b)
        {
            try
            {
                switch (columnIndex)
                {
                    case UserPropertyColumnIndex.Generic:
                        if (property != null)
                        {
                            object tp1 = property.GetValue(a);
                            object tp2 = property.GetValue(b);
                            // A value that is not IComparable throws InvalidCastException here,
                            // and the catch below falls back to names.
                            int result = CompareValues((System.IComparable)this.property.GetValue(a), this.property.GetValue(b));
                            if (result != 0)
                            {
                                return result;
                            }
                        }

                        return a.Name.CompareTo(b.Name);

                    case UserPropertyColumnIndex.ProximityCard:

                        // Example: no card sorts before card 5; two missing cards throw
                        // NullItemsException and end up ordered by name.
                        return CompareNullable(a.GetUser().ProximityCard, b.GetUser().ProximityCard);

                    case UserPropertyColumnIndex.ProximityTag:

                        return CompareNullable(a.GetUser().ProximityTag, b.GetUser().ProximityTag);
                }
            }
            catch (Exception)
            {
            }

            return a.Name.CompareTo(b.Name);
        }

        /// <summary>
        /// Raised only when both values are missing, to hand the comparison to the name fallback.
        /// </summary>
        private class NullItemsException : Exception
        {
        }
        /// <summary>
        /// A result of 0 means both values are present and must be compared themselves.
        /// </summary>
        private int CompareNulls(object a, object b)
        {
            if (a == null && b == null)
                throw new NullItemsException();
            if (a == null)
                return -1;
            if (b == null)
                return 1;
            return 0;
        }

        private int CompareValues(System.IComparable a, object b)
        {
            int result = this.CompareNulls(a, b);
            if (result == 0)
            {
                return a.CompareTo(b);
            }
            return result;
        }
        private int CompareNullable(Nullable<UInt32> a, Nullable<UInt32> b)
        {
            // Boxing an empty uint? gives null, which is how CompareNulls sees a missing number.
            int result = this.CompareNulls(a, b);
            if (result == 0)
            {
                return a.Value.CompareTo(b.Value);
            }
            return result;
        }
    }
}
