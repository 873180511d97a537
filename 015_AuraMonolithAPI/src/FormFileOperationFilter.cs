/*
 * Swashbuckle operation filters that describe file-upload actions as a multipart/form-data request
 * body. FormFileOperationFilter covers parameters assignable to IFormFile.
 * AdvancedFormFileOperationFilter also accepts IEnumerable<T> of IFormFile, shown as arrays of
 * binary strings, and then adds the other form fields as string properties. Both act only when at
 * least one file parameter is found, and both first clear the operation's listed parameters.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Aura.Monolith.API;

public class FormFileOperationFilter : IOperationFilter
{
    public void Apply(OpenApiOperation operation, OperationFilterContext context)
    {
        // Only parameters assignable to IFormFile match, so IFormFileCollection or List<IFormFile>
        // parameters are not included here.
        var formFileParameters = context.MethodInfo.GetParameters()
            .Where(p => p.ParameterType.IsAssignableTo(typeof(IFormFile)))
            .Select(p => p.Name)
            .ToList();

        if (formFileParameters.Any())
        {
            // Clearing removes every parameter the generator listed, whatever its location, so
            // afterwards only the body built below describes the inputs.
            operation.Parameters.Clear();
            operation.RequestBody = new OpenApiRequestBody
            {
                Content =
                {
                    ["multipart/form-data"] = new OpenApiMediaType
                    {
                        Schema = new OpenApiSchema
                        {
                            Type = "object",
                            Properties = formFileParameters.ToDictionary(name => name, _ => new OpenApiSchema
                            {
                                Type = "string",
                                Format = "binary"
                            })
                        }
                    }
                }
            };
        }
    }
}

/// <summary>
/// Filter that handles multiple IFormFile parameters and IFormFile collections
/// </summary>
public class AdvancedFormFileOperationFilter : IOperationFilter
{
    /// <summary>
    /// The collection test matches only the exact generic type IEnumerable&lt;T&gt;. For example,
    /// List&lt;IFormFile&gt; has generic definition List&lt;&gt;, and IFormFile[] or
    /// IFormFileCollection are not generic, so none of them is picked up.
    /// </summary>
    public void Apply(OpenApiOperation operation, OperationFilterContext context)
    {
        // Find parameters that should be treated as form files
        var formFileParams = context.MethodInfo.GetParameters()
            .Where(p => 
                typeof(IFormFile).IsAssignableFrom(p.ParameterType) ||
                (p.ParameterType.IsGenericType && 
                 p.ParameterType.GetGenericTypeDefinition() == typeof(IEnumerable<>) &&
                 typeof(IFormFile).IsAssignableFrom(p.ParameterType.GetGenericArguments()[0]))
            )
            .ToList();

        // Operations without file parameters are left exactly as generated.
        if (!formFileParams.Any())
            return;

        // Clear existing parameters and replace with form data
        operation.Parameters.Clear();
        
        // Create the request body with all form file parameters
        operation.RequestBody = new OpenApiRequestBody
        {
            Content =
            {
                ["multipart/form-data"] = new OpenApiMediaType
                {
                    Schema = new OpenApiSchema
                    {
                        Type = "object",
                        Properties = BuildSchemaProperties(formFileParams)
                    }
                }
            }
        };

        // Also handle any non-file parameters
        AddNonFileParameters(operation, context);
    }

    /// <summary>
    /// Builds one property per file parameter, keyed by parameter name. A single file becomes
    /// string/binary, and an IEnumerable&lt;T&gt; parameter becomes an array whose items are
    /// string/binary.
    /// </summary>
    private Dictionary<string, OpenApiSchema> BuildSchemaProperties(IEnumerable<System.Reflection.ParameterInfo> formFileParams)
    {
        var properties = new Dictionary<string, OpenApiSchema>();

        foreach (var param in formFileParams)
        {
            var propertySchema = new OpenApiSchema
            {
                Type = "string",
                Format = "binary"
            };

            // For collection parameters, indicate multiple file support
            if (param.ParameterType.IsGenericType &&
                param.ParameterType.GetGenericTypeDefinition() == typeof(IEnumerable<>))
            {
                propertySchema = new OpenApiSchema
                {
                    Type = "array",
                    Items = new OpenApiSchema
                    {
                        Type = "string",
                        Format = "binary"
                    }
                };
            }

            // Add would throw on a repeated key, which cannot happen because parameter names
            // within one method are distinct.
            properties.Add(param.Name!, propertySchema);
        }

        return properties;
    }

    /// <summary>
    /// Must run after Apply has set RequestBody with the multipart entry. The Content indexer below
    /// depends on that entry, and would fail on a null body or a missing key.
    /// </summary>
    private void AddNonFileParameters(OpenApiOperation operation, OperationFilterContext context)
    {
        // Takes ApiExplorer parameters bound from the form, with Source.Id "Form", whose type is
        // not assignable to IFormFile. Each one is written as a plain string whatever its declared
        // type; for example, an int field appears as a string property.
        var nonFileParams = context.ApiDescription.ParameterDescriptions
            .Where(p => p.Source.Id == "Form" && 
                       !typeof(IFormFile).IsAssignableFrom(p.Type))
            .ToList();

        foreach (var param in nonFileParams)
        {
            // Dictionary Add throws ArgumentException if a form field has the same name as a file
            // property already added.
            operation.RequestBody.Content["multipart/form-data"].Schema.Properties.Add(
                param.Name,
                new OpenApiSchema
                {
                    Type = "string"
                }
            );
        }
    }
}
