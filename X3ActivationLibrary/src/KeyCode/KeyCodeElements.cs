/*
 * Holds the fixed character set for key codes and picks characters from it by index or at random.
 * Index lookups clamp out-of-range values to the ends instead of throwing. Random picks draw four
 * bytes from a cryptographic generator and reduce them modulo the set size.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;


namespace X3ActivationLibrary.KeyCode
{
    class KeyCodeElements
    {
        public ReadOnlyCollection<char> ElementList
        {
            get { return mElementList.AsReadOnly(); }
        }


        public Random RandomGenerator
        {
            get { return Random; }
        }

        private List<char> mElementList = InitializeList();

        private Random Random = new Random();

        private static readonly System.Security.Cryptography.RandomNumberGenerator SecureRandom = System.Security.Cryptography.RandomNumberGenerator.Create();

        private static List<char> InitializeList()
        {
            List<char> elementList = new List<char>();

            // 31 characters in all; the letters B, I, O and U and the digit 5 are left out.
            string elements_string = "ACDEFGHJKLMNPQRSTVWXYZ012346789";
            elementList.AddRange(elements_string.ToCharArray());

            return elementList;
        }


        public char GetElement(int Index)
        {
            if (ElementList.Count == 0)
                return ' ';

            // For example, index 40 becomes 30 (the last character) and -3 becomes 0.
            if (Index >= ElementList.Count)
                Index = ElementList.Count - 1;
            else if (Index < 0)
                Index = 0;

            return ElementList[Index];
        }

        public char GetRandomElement()
        {
            byte[] RandomBytes = new byte[4];
            SecureRandom.GetBytes(RandomBytes);
            // Example: bytes that read as 100 give 100 % 31 = 7, which selects 'J'.
            int RandomIndex = (int)(BitConverter.ToUInt32(RandomBytes, 0) % (uint)ElementList.Count);
            return GetElement(RandomIndex);
        }
    }
}
