/*
 * A validation attribute that fails when an IFormFile's name doesn't end in the given extension.
 * Values that are not an IFormFile, null included, pass.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Http;

namespace Aura.Util.Filters;

public class FileExtensionAttribute(string extension) : ValidationAttribute
{
    private readonly string _extension = extension;

    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        if (value is IFormFile file)
        {
            var extension = Path.GetExtension(file.FileName);
            // Path.GetExtension keeps the dot and the comparison is case-sensitive. For "a.TXT" it
            // yields ".TXT", which fails against ".txt".
            if (extension != _extension)
            {
                return new ValidationResult(GetErrorMessageExtension());
            }
        }

        return ValidationResult.Success;
    }

    private string GetErrorMessageExtension()
    {
        return "File extension should be ." + _extension + ".";
    }
}
