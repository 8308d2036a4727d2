using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Numerics;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    public static class WBCalibrationExtensions
    {
        public static void ConvertInPlace<T>(this IList<T> source, Func<T, T> projection)
        {
            for (int i = 0; i < source.Count; i++)
            {
                source[i] = projection(source[i]);
            }
        }

        /// <summary>
        /// Element 0 becomes initial and each later element is projection of the already-updated
        /// previous one, so original values are ignored; with four elements, initial 1 and x =&gt;
        /// x * 2, the result is [1, 2, 4, 8]. An empty list is left unchanged.
        /// </summary>
        public static void ConvertInPlaceFromPrevious<T>(this IList<T> source, T initial, Func<T, T> projection)
        {
            if (source.Count == 0) return;
            source[0] = initial;
            for (int i = 1; i < source.Count; i++)
            {
                source[i] = projection(source[i - 1]);
            }
        }

        public static T[] Populate<T>(this T[] arr, T value)
        {
            // Overwrites every element and returns the same array for chaining.
            arr.ConvertInPlace(x => value);
            return arr;
        }

        /// <summary>
        /// Reads column by column: [[a, b], [c, d]] becomes [a, c, b, d]. Row length is taken from
        /// matrix[0], so every row needs at least that many elements and an empty outer array
        /// throws.
        /// </summary>
        public static Complex[] Flatten(this Complex[][] matrix)
        {
            List<Complex> res = new List<Complex>();
            int firstDim = matrix.GetLength(0);
            int secondDim = matrix[0].GetLength(0);

            for (int i = 0; i < secondDim; i++)
            {
                for (int j = 0; j < firstDim; j++)
                {
                    res.Add(matrix[j][i]);
                }
            }

            return res.ToArray();
        }

        public static Complex Sum(this IEnumerable<Complex> values)
        {
            return values.Aggregate(new Complex(0, 0), (current, complex) => current + complex);
        }

        /// <summary>
        /// The count must be a multiple of blockSize, otherwise the last GetRange runs past the end
        /// and throws ArgumentException; six values with blockSize 3 give two sums.
        /// </summary>
        public static Complex[] Sum(this IEnumerable<Complex> values, int blockSize)
        {
            var list = values.ToList();
            var result = new List<Complex>();

            for (var i = 0; i < list.Count; i += blockSize)
            {
                result.Add(list.GetRange(i, blockSize).Sum());
            }

            return result.ToArray();
        }

        /// <summary>
        /// Same block rule as the complex overload.
        /// </summary>
        public static double[] Sum(this IEnumerable<double> values, int blockSize)
        {
            var list = values.ToList();
            var result = new List<double>();

            for (var i = 0; i < list.Count; i += blockSize)
            {
                result.Add(list.GetRange(i, blockSize).Sum());
            }

            return result.ToArray();
        }

        public static double[] ToDoubleArray(this Stream data, int dataLength) => data.ToByteArray(dataLength).ByteArrayToDoubleArray(dataLength);

        public static byte[] ToByteArray(this Stream data, int dataLength)
        {
            byte[] bytes = new byte[dataLength];
            // A single Read call; if it returns fewer than dataLength bytes, the rest of the
            // buffer stays zero.
            data.Read(bytes, 0, dataLength);
            return bytes;
        }

        public static double[] ByteArrayToDoubleArray(this byte[] byteArray, int dataLength)
        {
            // Each 4-byte group is read as an Int32 in machine byte order and converted to double,
            // so values are whole numbers; trailing bytes are ignored, and dataLength 10 gives two
            // values.
            return Enumerable.Range(0, dataLength / 4).Select(i => Convert.ToDouble(BitConverter.ToInt32(byteArray, i * 4))).ToArray();
        }

        public static string ToString(this IEnumerable<Complex> array, string varName)
        {
            string joinedArray = string.Join(",", array.Select(c => c.ToMatlabString()).ToArray());
            return varName + " = [" + joinedArray + "];";
        }

        public static string ToString(this IEnumerable<IEnumerable<Complex>> matrix, string varName)
        {
            // Rows are separated by ';' and elements by ',', giving MATLAB matrix syntax.
            string joinedMatrix = string.Join(";", matrix.Select(row => string.Join(",", row.Select(c => c.ToMatlabString()).ToArray())).ToArray());
            return  varName + " = [" + joinedMatrix + "];";
        }

        public static string ToMatlabString(this Complex complex)
        {
            // Invariant culture keeps '.' as the decimal point; a negative imaginary part gives
            // text such as 1.5+-2*i, which MATLAB still reads as a complex number.
            return complex.Real.ToString(CultureInfo.InvariantCulture) + "+" + complex.Imaginary.ToString(CultureInfo.InvariantCulture) + "*i";
        }
    }
}
