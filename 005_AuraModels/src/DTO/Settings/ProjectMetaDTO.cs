/*
 * Immutable record with value equality that holds a project's id, an optional name, three optional
 * thumbnails and an approval flag.
 */
namespace Aura.Models.DTO.Settings;

public record ProjectMetaDTO(
    Guid Id,
    string? Name,
    string? Thumbnail56,
    string? Thumbnail80,
    string? Thumbnail256,
    bool IsBelmetoApproved);
