/*
 * Holds built-in default data as embedded JSON literals and parses each one once into a shared
 * read-only list: project templates from DefaultsJson and operate modes from DefaultsModeJson. The
 * template JSON is an object whose keys are banner-style labels. Its values each bind to a
 * ProjectTemplate with a settingsSet and a slotExtruderMaterials array. Only the values are kept,
 * so the keys serve as nothing but labels. Both loaders run from static field initializers the
 * first time the class is touched, so a JSON string that fails to parse surfaces as a
 * TypeInitializationException at that first use.
 */
using System.Text.Json;
using Aura.Models.Entities.Project;

namespace Aura.Monolith.Domain.Entities;

/// <summary>
/// Exposes only the two parsed lists; the raw JSON strings and loaders stay private.
/// </summary>
public static class Defaults
{
    /// <summary>
    /// In every template shown, each SemId field of settingsSet holds the id of one entry in that
    /// same template's slotExtruderMaterials array. The inset0 through skirt fields share one
    /// entry, and insetXF and infillF share another. Each entry fills either extruderPId with
    /// plasticId, or extruderCId with compositeId, or leaves all four null. Entries that no SemId
    /// points at, such as the all-null ones, are still deserialized and kept. When editing, keep
    /// SemIds pointing at ids that exist in the same template.
    /// </summary>
    private static readonly string DefaultsJson = """
{
    "------ Composer A4 --- Smooth PA / CCF 1.5k + CFC PA ------": {
        "settingsSet": {
            "id": "7d1be2b9-b17b-4247-8dd1-7d930e1bfe8f",
            "printerId": "97604d3f-725a-4c87-97c9-3eca283446d4",
            "profileId": "36648dc1-c840-4663-bbc2-938d818e0454",
            "inset0SemId": "378cd315-75ac-4fad-a844-0dc0bc7c0990",
            "insetXPSemId": "378cd315-75ac-4fad-a844-0dc0bc7c0990",
            "infillPSemId": "378cd315-75ac-4fad-a844-0dc0bc7c0990",
            "infillPCellularSemId": "378cd315-75ac-4fad-a844-0dc0bc7c0990",
            "supportSemId": "378cd315-75ac-4fad-a844-0dc0bc7c0990",
            "supportInterfaceSemId": "378cd315-75ac-4fad-a844-0dc0bc7c0990",
            "brimSemId": "378cd315-75ac-4fad-a844-0dc0bc7c0990",
            "skirtSemId": "378cd315-75ac-4fad-a844-0dc0bc7c0990",
            "insetXFSemId": "929a397e-4182-4c2d-a931-f7cc4d5a93df",
            "infillFSemId": "929a397e-4182-4c2d-a931-f7cc4d5a93df"
        },
        "slotExtruderMaterials": [
            {
                "id": "378cd315-75ac-4fad-a844-0dc0bc7c0990",
                "slotId": "e408fcc0-fe93-4cda-b604-cfcb7a6cfd6b",
                "extruderCId": null,
                "extruderPId": "0140731d-64b8-4cf2-8043-e556d7f5db0f",
                "plasticId": "d031d022-8467-4aad-a04c-cccee757e8bd",
                "compositeId": null
            },
            {
                "id": "929a397e-4182-4c2d-a931-f7cc4d5a93df",
                "slotId": "529204ac-b0b0-4d31-8939-aa3bbedefb09",
                "extruderCId": "58da3b0e-caa4-4cbc-9941-eed430fdbdf1",
                "extruderPId": null,
                "plasticId": null,
                "compositeId": "97e76ae0-819b-039d-37d0-6dda6375b12b"
            }
        ]
    },

    "------ Composer A3 ------": {
        "settingsSet": {
            "id": "1e30a5e6-39a0-4698-802b-75948b159572",
            "printerId": "aaec6699-230b-4ce9-a98a-1c49b93ee7b9",
            "profileId": null,
            "inset0SemId": "1f4466ee-aca3-4624-a5c2-0ea2a48e6798",
            "insetXPSemId": "1f4466ee-aca3-4624-a5c2-0ea2a48e6798",
            "infillPSemId": "1f4466ee-aca3-4624-a5c2-0ea2a48e6798",
            "infillPCellularSemId": "1f4466ee-aca3-4624-a5c2-0ea2a48e6798",
            "supportSemId": "1f4466ee-aca3-4624-a5c2-0ea2a48e6798",
            "supportInterfaceSemId": "1f4466ee-aca3-4624-a5c2-0ea2a48e6798",
            "brimSemId": "1f4466ee-aca3-4624-a5c2-0ea2a48e6798",
            "skirtSemId": "1f4466ee-aca3-4624-a5c2-0ea2a48e6798",
            "insetXFSemId": "bc31d758-f1dd-4cbb-8623-4f9a0d6bc8cb",
            "infillFSemId": "bc31d758-f1dd-4cbb-8623-4f9a0d6bc8cb"
        },
        "slotExtruderMaterials": [
            {
                "id": "1f4466ee-aca3-4624-a5c2-0ea2a48e6798",
                "slotId": "840a0419-fb31-469b-952c-775d22b84258",
                "extruderCId": null,
                "extruderPId": "42db7205-e0c6-4171-bb36-858cde9a7506",
                "plasticId": "d031d022-8467-4aad-a04c-cccee757e8bd",
                "compositeId": null
            },
            {
                "id": "bc31d758-f1dd-4cbb-8623-4f9a0d6bc8cb",
                "slotId": "47e9013a-815b-4818-bafe-1b709e71d35f",
                "extruderCId": "234d0606-bb76-49de-918a-b4848af0fe96",
                "extruderPId": null,
                "plasticId": null,
                "compositeId": "97e76ae0-819b-039d-37d0-6dda6375b12b"
            }
        ]
    },

    "------ Composer Nova ------": {
        "settingsSet": {
            "id": "0a1b5e03-d8c3-497b-88e1-b7c3f16b2b86",
            "printerId": "ffdb448f-989a-413f-bc1d-ba76fbc09cfb",
            "profileId": null,
            "inset0SemId": "affd53f9-8463-4c00-81b1-8e6804f938c8",
            "insetXPSemId": "affd53f9-8463-4c00-81b1-8e6804f938c8",
            "infillPSemId": "affd53f9-8463-4c00-81b1-8e6804f938c8",
            "infillPCellularSemId": "affd53f9-8463-4c00-81b1-8e6804f938c8",
            "supportSemId": "affd53f9-8463-4c00-81b1-8e6804f938c8",
            "supportInterfaceSemId": "affd53f9-8463-4c00-81b1-8e6804f938c8",
            "brimSemId": "affd53f9-8463-4c00-81b1-8e6804f938c8",
            "skirtSemId": "affd53f9-8463-4c00-81b1-8e6804f938c8",
            "insetXFSemId": "c3c4a5ea-e3a4-4c54-8535-e735a7c30659",
            "infillFSemId": "c3c4a5ea-e3a4-4c54-8535-e735a7c30659"
        },
        "slotExtruderMaterials": [
            {
                "id": "affd53f9-8463-4c00-81b1-8e6804f938c8",
                "slotId": "b72639e4-02d1-478e-a91f-9ca3fd3c1582",
                "extruderCId": null,
                "extruderPId": "3b4ba281-001c-4ab4-88c1-dba12c0dbbc8",
                "plasticId": "41df061c-7e0f-48e0-ac59-ab432b36502d",
                "compositeId": null
            },
            {
                "id": "68d71942-0a16-4623-b176-87f5485df279",
                "slotId": "f9ef16b0-456d-4326-987b-f6e9a2348ebf",
                "extruderCId": null,
                "extruderPId": "d7272b16-b5d7-441d-83dc-79326bab5e60",
                "plasticId": "b6b9724e-da03-4e2a-813a-13fb31e94f5f",
                "compositeId": null
            },
            {
                "id": "c3c4a5ea-e3a4-4c54-8535-e735a7c30659",
                "slotId": "6a43b463-e5cc-4e47-8912-b41417ac006e",
                "extruderCId": "1731e815-3193-4fa9-ae54-e711bdda6a1c",
                "extruderPId": null,
                "plasticId": null,
                "compositeId": "c4b2f599-489d-4541-9b6f-5b502299f1d4"
            },
            {
                "id": "43892803-86c5-4b0d-b213-ba14aa801bad",
                "slotId": "f659c504-adea-4f23-a25c-f6d66ab6d586",
                "extruderCId": null,
                "extruderPId": null,
                "plasticId": null,
                "compositeId": null
            }
        ]
    },

    "------ PROM IS500 ------": {
        "settingsSet": {
            "id": "23939ba8-6684-498e-afcc-e664d41fc8cc",
            "printerId": "fdd2a96b-cc33-483e-b3c5-ffd3e45266da",
            "profileId": null,
            "inset0SemId": "68a7630d-1d51-41db-8ec8-7586783a887b",
            "insetXPSemId": "68a7630d-1d51-41db-8ec8-7586783a887b",
            "infillPSemId": "68a7630d-1d51-41db-8ec8-7586783a887b",
            "infillPCellularSemId": "68a7630d-1d51-41db-8ec8-7586783a887b",
            "supportSemId": "68a7630d-1d51-41db-8ec8-7586783a887b",
            "supportInterfaceSemId": "68a7630d-1d51-41db-8ec8-7586783a887b",
            "brimSemId": "68a7630d-1d51-41db-8ec8-7586783a887b",
            "skirtSemId": "68a7630d-1d51-41db-8ec8-7586783a887b",
            "insetXFSemId": "990f31e8-a6e3-4bf8-adfd-051ebd6060be",
            "infillFSemId": "990f31e8-a6e3-4bf8-adfd-051ebd6060be"
        },
        "slotExtruderMaterials": [
            {
                "id": "68a7630d-1d51-41db-8ec8-7586783a887b",
                "slotId": "69ef66d6-7dc8-47fe-90ee-ad8215838eb0",
                "extruderCId": null,
                "extruderPId": "d233bfc8-ff19-424c-87f0-58791e6eafcc",
                "plasticId": "850fe633-0120-440d-a987-eb3944cb15e7",
                "compositeId": null
            },
            {
                "id": "990f31e8-a6e3-4bf8-adfd-051ebd6060be",
                "slotId": "03760b47-edcc-43be-8920-492fab9d05dc",
                "extruderCId": "70091d9f-406c-4e71-858e-9a3a2c962a86",
                "extruderPId": null,
                "plasticId": null,
                "compositeId": "3ed36bb5-b9ab-473e-9b0b-48a084968492"
            },
            {
                "id": "7dcfab33-a310-4078-bacf-846cebaec823",
                "slotId": "4d95ece5-5004-4b38-aff9-2df4474762eb",
                "extruderCId": null,
                "extruderPId": null,
                "plasticId": null,
                "compositeId": null
            },
            {
                "id": "a4fce5f9-d6ad-4827-a3dc-1fc4df1f9486",
                "slotId": "69ea988b-4478-4e82-99f7-61f5cb76bc4a",
                "extruderCId": null,
                "extruderPId": null,
                "plasticId": null,
                "compositeId": null
            }
        ]
    }
}
""";

    /// <summary>
    /// Holds a single object whose only key, operateModeLists, wraps three mode/name pairs numbered
    /// 1 to 3. LoadOperateModes reads that key alone, so renaming it yields an empty list rather
    /// than an error.
    /// </summary>
    private static readonly string DefaultsModeJson = """
{
    "operateModeLists": [
            {
                "mode": 1,
                "name": "ordinary"
            },
            {
                "mode": 2,
                "name": "enhance"
            },
            {
                "mode": 3,
                "name": "strong"
            }
        ]
}
""";

    /// <summary>
    /// Turns DefaultsJson into a list of templates, discarding the label keys.
    /// </summary>
    private static List<ProjectTemplate> LoadProjectTemplates()
    {
        // Case-insensitive matching lets the camelCase JSON names such as settingsSet and
        // extruderPId bind to the C# properties without per-property attributes.
        JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true
        };


        // Deserialize returns null only when the JSON text is the literal null. The fallback keeps
        // the method from throwing on that case and yields an empty list instead.
        var entries = JsonSerializer.Deserialize<Dictionary<string, ProjectTemplate>>(DefaultsJson, options) ??
                      new Dictionary<string, ProjectTemplate>();

        // A label whose value is JSON null deserializes to a null entry. Filtering here means
        // callers never see null templates.
        return entries
            .Where(kvp => kvp.Value != null)
            .Select(kvp => kvp.Value)
            .ToList();
    }
    /// <summary>
    /// Returns the operateModeLists array from DefaultsModeJson, or an empty list if it is absent.
    /// </summary>
    private static List<OperateMode> LoadOperateModes()
    {
        JsonSerializerOptions options = new JsonSerializerOptions{PropertyNameCaseInsensitive = true};

        // The null-conditional yields null if the whole document is null or the key is missing.
        // Wrapping that value in a one-element array and taking FirstOrDefault just passes it
        // through unchanged, and ?? [] then turns null into an empty list. With the JSON shown,
        // the result is three OperateMode items with modes 1, 2 and 3.
        return new []{JsonSerializer.Deserialize<Dictionary<string, List<OperateMode>>>(DefaultsModeJson, options)?.
            GetValueOrDefault("operateModeLists")}
            .FirstOrDefault() ?? [];
    }

    /// <summary>
    /// Static field initializers run in declaration order. These two must stay below DefaultsJson
    /// and DefaultsModeJson, or the loaders would read null strings and throw. The lists are built
    /// once and the same instances are shared by every caller.
    /// </summary>
    public static readonly IReadOnlyList<ProjectTemplate> ProjectTemplates = LoadProjectTemplates();
    public static readonly IReadOnlyList<OperateMode> OperateModes = LoadOperateModes();
}
