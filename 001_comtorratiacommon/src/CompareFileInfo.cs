/*
 * Orders FileInfo objects by creation time, byte length or ordinal name, for use with sorts such
 * as Array.Sort. The direction is fixed at construction, and the one-argument constructor sets it
 * to Ascending. Descending and DescendingLessFileExt both just negate the result, so neither one
 * changes how names are compared.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace com.torratia.common
{
    public class CompareFileInfo : System.Collections.Generic.IComparer<FileInfo>                                                                                                                           
	{
		private CompareMetricTypes compareMetric;
		private CompareDirectionTypes compareDirection;

        public CompareFileInfo(CompareMetricTypes compareMetric, CompareDirectionTypes compareDirection)
        {
            this.compareMetric = compareMetric;
			this.compareDirection = compareDirection;
        }

        public CompareFileInfo(CompareMetricTypes compareMetric)
        {
            this.compareMetric = compareMetric;
			this.compareDirection = CompareDirectionTypes.Ascending;
        }

        int System.Collections.Generic.IComparer<System.IO.FileInfo>.Compare(FileInfo f1, FileInfo f2)
		{
			int result = 0;
	
			// A metric outside the three handled cases leaves result at 0, so all files compare equal
			// and their order is not defined.
			switch (compareMetric)
				{															 
					case CompareMetricTypes.CreationTime:
					{
						result = DateTime.Compare(f1.CreationTime, f2.CreationTime);
						break;
					}
					case CompareMetricTypes.Length:
					{
						long length1 = f1.Length;
						long length2 = f2.Length;

						// Math.Sign reduces the long difference to -1, 0 or 1 so that it fits the
						// int result. For example, lengths 10 and 3000 give -2990, which becomes
						// -1.
						result = Math.Sign(length1 - length2);
						break;
					}
					case CompareMetricTypes.Name:
					{
						// Ordinal comparison works on char codes and is case-sensitive, so "B.txt"
						// sorts before "a.txt".
						result = String.CompareOrdinal(f1.Name, f2.Name);
						break;
					}
				}

            if ((compareDirection == CompareDirectionTypes.Descending)
                || (compareDirection == CompareDirectionTypes.DescendingLessFileExt))
			{
				result *= -1;
			}

			return result;
		}
	}
}
