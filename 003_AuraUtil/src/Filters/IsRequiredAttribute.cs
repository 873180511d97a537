/*
 * A validation attribute that fails only when the value is null; empty strings and empty
 * collections pass.
 */
using System.ComponentModel.DataAnnotations;

namespace Aura.Util.Filters;

public class IsRequiredAttribute : ValidationAttribute
{
    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        if (value == null)
        {
            return new ValidationResult(GetErrorMessageIsRequired());

        }

        return ValidationResult.Success;
    }

    private string GetErrorMessageIsRequired()
    {
        return "Argument shouldn't be empty";
    }
}
