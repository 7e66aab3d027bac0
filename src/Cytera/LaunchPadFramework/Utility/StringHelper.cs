/*
 * Formats a float with the "N" numeric format, giving two decimals only when the value has a
 * fractional part.
 */
using UnityEngine;

namespace Cytera.LaunchPadFramework.Utility
{
	public static class StringHelper
	{
		static string numberToStringFormatCode = "N";
		static string numberToStringFloatPrecisionCode = "2";
		static string numberToStringIntPrecisionCode = "0";

		public static string GetFloatAsFormattedString(float amount)
		{
			string amountString = numberToStringFormatCode;

			// 3.5 uses "N2" and gives 3.50, while 12 uses "N0" and gives 12; group separators
			// follow the culture.
			if (amount % 1 != 0)
			{
				amountString += numberToStringFloatPrecisionCode;
			}
			else
			{
				amountString += numberToStringIntPrecisionCode;
			}

			return amount.ToString(amountString);
		}
	}
}
