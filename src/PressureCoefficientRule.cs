/*
 * Accepts any bound input that parses as a double and rejects the rest with a not-a-number
 * message.
 */
using System.Globalization;
using System.Windows.Controls;
using LORRIRIA.Properties;

namespace LORRIRIA
{
    public sealed class PressureCoefficientRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            double number;
            // A null value passes a null string, which TryParse rejects; parsing uses the current
            // culture's number format, and the parsed value is not range-checked.
            if (!double.TryParse((value != null) ? value.ToString() : null, out number))
            {
                return new ValidationResult(false, ExceptionsRes.ValueIsNotANumber);
            }
            return ValidationResult.ValidResult;
        }
    }
}
