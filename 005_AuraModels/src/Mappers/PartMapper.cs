/*
 * Converts parts between the DTO and entity forms. MapAsync builds a Part from the DTO and, for
 * toolpath-typed parts, parses the Model text into a Toolpath made of steps. Map builds the DTO
 * from a Part plus its layup rules and mask parts, delegating each item to the injected mappers.
 */
using Aura.Models.DTO.Project;
using Aura.Models.Entities.Project;
using Aura2.Aura.Models.Enums;

namespace Aura.Models.Mappers
{
    /// <summary>
    /// PartMapper is responsible to map object with the same fields
    /// </summary>
    public class PartMapper
    {
        private readonly LayupRuleMapper _layupRuleMapper;
        private readonly MaskPartMapper _maskPartMapper;

        /// <summary>
        /// Leaves both mapper fields null. MapAsync does not use them, but Map does.
        /// </summary>
        protected PartMapper() { }

        public PartMapper(LayupRuleMapper layupRuleMapper, MaskPartMapper maskPartMapper)
        {
            _layupRuleMapper = layupRuleMapper;
            _maskPartMapper = maskPartMapper;
        }

        public virtual async Task<Part> MapAsync(PartDTO dto)
        {
            Toolpath toolpath = null;
            // A missing Type becomes the enum's default value.
            var type = dto.Type.GetValueOrDefault();

            if (type == ModelType.TOOLPATH)
            {
                // Only toolpath parts get a parsed toolpath; every other type passes null.
                toolpath = LoadToolpath(dto.Model);
            }

            // A null MarkerDatas on the DTO becomes an empty list, so the part is never given null
            // there.
            var part = new Part(
                dto.Id,
                dto.Name,
                type,
                toolpath,
                dto.IsEnabled,
                dto.IsLayupsEnabled,
                dto.IsMasksEnabled
            )
            {
                Model = dto.Model,
                MarkerDatas = dto.MarkerDatas ?? new System.Collections.Generic.List<PartMarkerDataDTO>()
            };

            return part;
        }

        public PartDTO Map(Part part, List<LayupRule> layupRules, List<MaskPart> maskParts)
        {
            // Both lists must be non-null, or Select throws ArgumentNullException. The item order
            // is kept.
            var layupRuleDtos = layupRules.Select(a => _layupRuleMapper.Map(a)).ToList();
            var maskPartDtos = maskParts.Select(a => _maskPartMapper.Map(a)).ToList();
            var markerDatas = part.MarkerDatas ?? new System.Collections.Generic.List<PartMarkerDataDTO>();

            return new PartDTO(
                Id: part.Id,
                Name: part.Name,
                Type: part.Type,
                Model: part.Model,
                LayupRules: layupRuleDtos,
                MaskParts: maskPartDtos,
                MarkerDatas: markerDatas,
                IsEnabled: part.IsEnabled,
                IsLayupsEnabled: part.IsLayupsEnabled,
                IsMasksEnabled: part.IsMasksEnabled
            );
        }

        /// <summary>
        /// Each non-blank line with exactly six space-separated fields becomes one step, and any
        /// other line is skipped. For the line "1.5 2 0.3 7 4 9", the doubles are 1.5, 2 and 0.3,
        /// and the ints are passed as 4, 7, 9, with the fifth field before the fourth. A field that
        /// does not parse throws FormatException. Every call creates a new Guid, so loading the
        /// same text twice gives two different ids.
        /// </summary>
        private static Toolpath LoadToolpath(string data)
        {
            using var ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(data));
            using var reader = new StreamReader(ms, false);
            Toolpath result = new Toolpath(Guid.NewGuid(), new List<ToolpathStep>(), 1);
            string? line = null;
            while ((line = reader.ReadLine()) != null)
            {
                if (string.IsNullOrWhiteSpace(line))
                    continue;
                var parts = line.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (parts.Count() != 6)
                    continue;
                result.Steps.Add(new ToolpathStep(double.Parse(parts[0]), double.Parse(parts[1]), double.Parse(parts[2]),
                    int.Parse(parts[4]), int.Parse(parts[3]), int.Parse(parts[5])));
            }
            return result;
        }
    }

}
