/*
 * Keeps numbers in memory shifted by a random offset, so the stored field never holds the plain
 * value. Reading subtracts the offset again, and each operator unwraps both sides, combines them
 * and wraps the result with a fresh offset.
 */
using UnityEngine;
using System;


public class EncryptedVariables
{
    public struct SafeFloat
    {
        // Held as double: a float plus an offset of hundreds drops the low bits of a small fraction.
        private double offset;
        private double value;
        public SafeFloat(float value = 0)
        {
            // Range with integer arguments excludes the upper bound, so the offset is a whole
            // number from -1000 to 999.
            offset = UnityEngine.Random.Range(-1000, 1000);
            this.value = value + offset;
        }
        public float GetValue()
        {
            return (float)(value - offset);
        }
        public void Dispose()
        {
            offset = 0f;
            value = 0f;
        }
        public override string ToString()
        {
            return GetValue().ToString();
        }
        public static SafeFloat operator +(SafeFloat f1, SafeFloat f2)
        {
            return new SafeFloat(f1.GetValue() + f2.GetValue());
        }
    }
    
    public struct SafeInt
    {
        private int offset;
        private int value;
        public SafeInt(int value = 0)
        {
            // Example: value 5 with offset -300 stores -295, and GetValue returns -295 - (-300) =
            // 5; in an unchecked context an overflowing sum wraps around, and the subtraction
            // wraps back to the same value.
            offset = new System.Random().Next(-1000, 1000);
            this.value = value + offset;
        }
        public int GetValue()
        {
            return value - offset;
        }
        /// <summary>
        /// After Dispose, as in a default struct, both fields are zero and GetValue returns 0.
        /// </summary>
        public void Dispose()
        {
            offset = 0;
            value = 0;
        }
        public override string ToString()
        {
            return GetValue().ToString();
        }
        public static SafeInt operator +(SafeInt i1, SafeInt i2)
        {
            return new SafeInt(i1.GetValue() + i2.GetValue());
        }
        public static SafeInt operator -(SafeInt i1, SafeInt i2)
        {
            return new SafeInt(i1.GetValue() - i2.GetValue());
        }
    }
}
