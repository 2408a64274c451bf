using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace be.cyladex.belvevik.classes
{
    /// <summary>
    /// The cards of a CARDSOFT card file (.crt): after a five byte header ('C', 'R', 'T', the
    /// version and the header size) the file holds this class, binary serialized.
    /// </summary>
    [Serializable]
    public class ClsCards
    {
        /// <summary>
        /// The holder's name of every card, by card number.
        /// </summary>
        [OptionalField]
        public SortedList<uint, string> mCards;

        public ClsCards()
        {
            this.mCards = new SortedList<uint, string>();
        }
    }

    /// <summary>
    /// Reads card files, also those of version 0, which an older build of the program wrote: the
    /// card classes are found in this assembly, whatever assembly name or version the file gives
    /// them. Of other types only those that the cards' list is made of are read; any other type
    /// is refused.
    /// </summary>
    public class Vers0ToVers1Bind : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName.Substring(typeName.LastIndexOf('.') + 1) == typeof(ClsCards).Name)
            {
                return typeof(ClsCards);
            }
            Type type = Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
            SortedList<uint, string> cards = new SortedList<uint, string>();
            if (type == cards.GetType() || type == cards.Keys.GetType() || type == cards.Values.GetType() || type == Comparer<uint>.Default.GetType())
            {
                return type;
            }
            throw new SerializationException(String.Format("A card file holds no {0}.", typeName));
        }
    }
}
