using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses.Project;
using MediatR;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.Project
{
    /// <summary>
    /// Part data from 3MF import
    /// </summary>
    public class Import3MFPartModel
    {
        /// <summary>
        /// Both properties default to empty strings, so a part built with the parameterless
        /// constructor never holds null.
        /// </summary>
        public string Id { get; set; } = string.Empty;
        public string Model { get; set; } = string.Empty;

        /// <summary>
        /// Kept alongside the JSON constructor so object initializers and binders that need a
        /// parameterless constructor still work.
        /// </summary>
        public Import3MFPartModel() { }

        [JsonConstructor]
        public Import3MFPartModel(string id, string model)
        {
            Id = id;
            Model = model;
        }
    }
    /// <summary>
    /// Request to import a project from 3MF format
    /// </summary>
    public class Import3MFRequest : IRequest<BaseResponse<OpenProjectResponse>>
    {
        /// <summary>
        /// Gets the user ID
        /// </summary>
        public Guid UserId { get; }

        /// <summary>
        /// Gets the company ID
        /// </summary>
        public Guid CompanyId { get; }

        /// <summary>
        /// Gets the uploaded 3MF file
        /// </summary>
        public IFormFile File { get; }

        /// <summary>
        /// Project name (optional)
        /// </summary>
        public string? ProjectName { get; }

        /// <summary>
        /// Printer profile ID to use for this project (optional)
        /// </summary>
        public Guid? PrinterId { get; }

        /// <summary>
        /// Part models
        /// </summary>
        public List<Import3MFPartModel>? Parts { get; }

        /// <summary>
        /// Only the file is required; name, printer and parts default to null and must be treated
        /// as absent.
        /// </summary>
        public Import3MFRequest(
            Guid userId,
            Guid companyId,
            IFormFile file,
            string? projectName = null,
            Guid? printerId = null,
            List<Import3MFPartModel>? parts = null)
        {
            UserId = userId;
            CompanyId = companyId;
            File = file;
            ProjectName = projectName;
            PrinterId = printerId;
            Parts = parts;
        }
    }
}
