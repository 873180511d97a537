/*
 * Gives a setting record a Guid identity, its only member.
 */
using Aura2.Aura.Models.Enums;
using System;

namespace Aura2.Aura.Models.Entities
{
    public interface ISetting
    {
        Guid Id { get; }
    }
}
