/*
 * A validation attribute that fails when an IFormFile is longer than a byte limit, while other
 * values pass. With a limit of 1024, a 1024-byte file is valid and a 1025-byte file is not.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Http;

namespace Aura.Util.Filters;

public class MaxFileSizeAttribute(int maxFileSize) : ValidationAttribute
{
    private readonly int _maxFileSize = maxFileSize;

    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        if (value is IFormFile file)
        {
            if (file.Length > _maxFileSize)
            {
                return new ValidationResult(GetErrorMessageSize());
            }
        }

        return ValidationResult.Success;
    }

    public string GetErrorMessageSize()
    {
        return $"Maximum allowed file size is {_maxFileSize} bytes.";
    }
}
