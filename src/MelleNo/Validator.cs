using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace MelleNo
{
public static class Validator

        {

            /// <summary>
            /// Returns false at the first box that is not a valid decimal in the current culture,
            /// so later boxes are not checked.
            /// </summary>
            public static bool ValidateDecimalFields(TextBox[] textBoxes)
            {
                foreach (var textBox in textBoxes)
                {
                    string input = textBox.Text.Trim();

                    // Get the culture's decimal separator
                    string decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

                    // Check if the user used the wrong decimal separator
                    if (decimalSeparator == "." && input.Contains(","))
                        return false;
                    if (decimalSeparator == "," && input.Contains("."))
                        return false;

                    // Attempt to parse the input as a decimal (including negative values)
                    if (!decimal.TryParse(input, NumberStyles.Any, CultureInfo.CurrentCulture, out _))
                    {
                        return false;
                    }
                }
                return true;
            }
            /// <summary>
            /// Stops at the first box that fails; an empty box fails because TryParse rejects an
            /// empty string.
            /// </summary>
            public static bool ValidateIntegerFields(TextBox[] textBoxes)
            {
                foreach (var textBox in textBoxes)
                {
                    string input = textBox.Text.Trim();

                    // Attempt to parse the input as an integer (including negative values)
                    if (!int.TryParse(input, NumberStyles.Any, CultureInfo.CurrentCulture, out _))
                    {
                        return false;
                    }
                }
                return true;
            }
    }
}
