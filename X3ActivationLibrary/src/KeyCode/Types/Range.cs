/*
 * Mutable value type pairing an integer minimum and maximum; nothing enforces Min not exceeding
 * Max, and a default instance has both at zero.
 */
using System;


namespace X3ActivationLibrary.KeyCode.Types
{
    public struct Range
    {
        private int mMin;
        public int Min
        {
            get { return mMin; }
            set { mMin = value; }
        }

        private int mMax;
        public int Max
        {
            get { return mMax; }
            set { mMax = value; }
        }


        public Range(int min, int max)
        {
            mMin = min;
            mMax = max;
        }
    }
}
