using Eyeshot.Utils.Entities;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Block = devDept.Eyeshot.Block;
using Brep = devDept.Eyeshot.Entities.Brep;
using Entity = devDept.Eyeshot.Entities.Entity;
using Mesh = devDept.Eyeshot.Entities.Mesh;

#pragma warning disable CS8981

namespace Eyeshot.Utils.Services;

public class GeometryLoadService : IGeometryLoadService
{
    #region Private Fields
    
    private int _lastProgress;
    private readonly int _baseTickNum = 100;
    private readonly Dictionary<StpTessellationAccuracy, StpTessellationAccuracyValues> _accuracyMap = new()
    {
        { StpTessellationAccuracy.Low, new StpTessellationAccuracyValues { Deviation = 0.01, Angle = 0.3490658503988659 * 0.5 } }, // 10 degrees
        { StpTessellationAccuracy.Medium, new StpTessellationAccuracyValues { Deviation = 0.001, Angle = 0.17453292519943295 * 0.5 } }, // 5 degrees
        { StpTessellationAccuracy.High, new StpTessellationAccuracyValues { Deviation = 0.0001, Angle = 0.017453292519943295 } }, // 1 degree
    };
    #endregion

    #region Public Properties
    
    public int TotalTicks { get; private set; }

    #endregion
    
    #region Public Methods
    
    public GeometryLoadService()
    {
    }

    /// <summary>
    /// Open and process multiple model files of various types.
    /// Supports STL, OBJ, STP(STEP) formats.
    /// </summary>
    /// <param name="filePaths">Array of file paths to load</param>
    /// <param name="accuracy">Tessellation accuracy level for STP files</param>
    /// <param name="cancellationToken">Cancellation token for async operation</param>
    /// <returns>Array of processed geometry data as JsonElements and optional exception</returns>
    public async Task<(JsonElement[]? geoData, Exception? exception)> OpenModels(string[] filePaths, int accuracy, CancellationToken cancellationToken)
    {
        TotalTicks = _baseTickNum * filePaths.Length;
        _lastProgress = -1;
        
        List<JsonElement> result = [];
        try
        {
        for (int i = 0; i < filePaths.Length; i++)
        {
            cancellationToken.ThrowIfCancellationRequested();
            switch (Path.GetExtension(filePaths[i]).ToLower())
            {
                case ".stl":
                    result.AddRange(TranslateStl(filePaths[i], i));
                    break;
                case ".stp" or ".step":
                    result.AddRange(TranslateStep(filePaths[i], i, accuracy));
                    break;
                case ".obj":
                    result.AddRange(TranslateObj(filePaths[i], i));
                    break;
            }
        }
        }
        catch (Exception e)
        {
            return (null, e);
        }
        return (result.ToArray(), null);
    }

    #endregion
    
    #region Private Methods

    /// <summary>
    /// Processes STEP files with blocks and assemblies, handling unit conversion and hierarchy flattening.
    /// Extracts Brep entities and converts them to mesh format for rendering.
    /// Includes scale correction based on file unit type (mm, cm, inch) for proper visualization.
    /// </summary>
    /// <param name="path">STEP file path</param>
    /// <param name="fileNum">File index for progress tracking</param>
    /// <param name="accuracy">Tessellation accuracy setting</param>
    /// <returns>Array of processed geometry data as JsonElements</returns>
    private JsonElement[] TranslateStep(string path, int fileNum, int accuracy)
    {
        try
        {
            var elements = new List<JsonElement>();
            var readStepObject = new ReadSTEP(path);
            
            // Subscribe to translators progress percent event
            readStepObject.ProgressChanged += (obj, args) =>
            {
                var percent = GetProgressNumber(args.Progress, fileNum);
                if (percent > 0)
                {
                    LoadingPartsProgressChanged?.Invoke(this, percent);
                }
            };
            
            // Reads, parses, and regenerates the file content
            readStepObject.DoWork();

            // Read scale from custom unit definitions in the file
            double scale = ProcessConversionBasedUnit(path);

            // Try to check stp.Units for sure
            var unit = readStepObject.Units;
            var unitScale = GetScaleFactor(unit.ToString());
            if (unitScale > scale)
            {
                scale = unitScale;
            }

            // Access regenerated content
            var temp = readStepObject.ReadingText;
            var temp2 = readStepObject.ParsingBlocksText;
            List<Entity> entities = [.. readStepObject.Entities];
            List<Block> blocks = [.. readStepObject.Blocks];
            entities = GetLeafEntities(entities, blocks);

            // Get leaf blocks which neither an entity showing on the scene nor another block links by BlockReference
            entities.AddRange(GetLeafBlocks([.. readStepObject.Blocks], [.. readStepObject.Entities]));

            foreach (var entity in entities)
            {
                if(entity is Brep brep && entity.IsValid())
                {
                    var geoData = new GeometryData(GetMesh(brep, accuracy), scale);
                    elements.Add(geoData.GetGeoBufferJsonElement());
                }
            }

            return elements.ToArray();
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
            return [];
        }
    }

    /// <summary>
    /// Processes STL files using the ReadSTL translator.
    /// STL files contain triangular mesh data and require no unit conversion.
    /// </summary>
    /// <param name="path">STL file path</param>
    /// <param name="fileNum">File index for progress tracking</param>
    /// <returns>Array of processed geometry data as JsonElements</returns>
    private JsonElement[] TranslateStl(string path, int fileNum)
    {
        var readSTLObject = new ReadSTL(path);
        var elements = new List<JsonElement>();
            
        // Subscribe to translators progress percent event
        readSTLObject.ProgressChanged += (obj, args) =>
        {
            var percent = GetProgressNumber(args.Progress, fileNum);
            if (percent > 0)
            {
                LoadingPartsProgressChanged?.Invoke(this, percent);
            }
        };
            
        // Reads, parses, and regenerates the file content
        readSTLObject.DoWork();

        // Now entities can be used as required
        var entities = readSTLObject.Entities;

        foreach (var entity in entities)
        {
            if(entity is Mesh mesh)
            {
                var geoData = new GeometryData(mesh, 1);
                elements.Add(geoData.GetGeoBufferJsonElement());
            }
        }
        return elements.ToArray();
    }

    /// <summary>
    /// Processes OBJ files using the ReadOBJ translator.
    /// OBJ meshes are used as they are, without unit conversion.
    /// </summary>
    /// <param name="path">OBJ file path</param>
    /// <param name="fileNum">File index for progress tracking</param>
    /// <returns>Array of processed geometry data as JsonElements</returns>
    private JsonElement[] TranslateObj(string path, int fileNum)
    {
        var readOBJObject = new ReadOBJ(path);
        var elements = new List<JsonElement>();
            
        // Subscribe to translators progress percent event
        readOBJObject.ProgressChanged += (obj, args) =>
        {
            var percent = GetProgressNumber(args.Progress, fileNum);
            if (percent > 0)
            {
                LoadingPartsProgressChanged?.Invoke(this, percent);
            }
        };
            
        // Reads, parses, and regenerates the file content
        readOBJObject.DoWork();

        // Now entities can be used as required

        var entities = readOBJObject.Entities;

        foreach (var entity in entities)
        {
            if(entity is Mesh mesh)
            {
                var geoData = new GeometryData(mesh, 1);
                elements.Add(geoData.GetGeoBufferJsonElement());
            }
        }
        return elements.ToArray();
    }

    private int GetProgressNumber(int progress, int fileNum)
    {
        var doubleProgress = (int)Math.Truncate((((progress + (fileNum * 100)) * 1.0) / TotalTicks) * 100.0);
        if (doubleProgress <= _lastProgress)
        {
            return -1;
        }
        _lastProgress = doubleProgress;
        return doubleProgress;
    }

    /// <summary>
    /// Identifies and extracts leaf blocks (blocks that don't contain block references to other blocks).
    /// Used to identify reusable geometry containers in hierarchical structures.
    /// </summary>
    /// <param name="blocks">List of all blocks in the file</param>
    /// <param name="sceneEntities">Top-level entities; a block they reference is already flattened from them</param>
    /// <returns>List of entities from leaf blocks (blocks containing actual geometry)</returns>
    private static List<Entity> GetLeafBlocks(List<Block> blocks, List<Entity> sceneEntities)
    {
        List<Entity> entities = new List<Entity>();
        List<Block> leafBlocks = new List<Block>();

        for (int i = 0; i < blocks.Count; i++)
        {
            // a block placed by a top-level entity is flattened from there; any other is a leaf unless proven otherwise
            bool isLeaf = !sceneEntities.Any(entity => entity is BlockReference br && br.BlockName == blocks[i].Name);

            for (int j = 0; j < blocks.Count; j++)
            {
                foreach (var entity in blocks[j].Entities)
                {
                    if (entity is BlockReference br && br.BlockName == blocks[i].Name)
                    {
                        isLeaf = false; // current block is referenced, not a leaf
                        break;
                    }
                }
                if (!isLeaf)
                    break;
            }

            if (isLeaf)
            {
                leafBlocks.Add(blocks[i]);
            }
        }
        foreach (var block in leafBlocks)
        {
            entities.AddRange(GetLeafEntities(block.Entities.ToList(), blocks));
        }

        return entities;
    }

    /// <summary>
    /// Recursively processes entities to handle block hierarchies and flatten nested structures.
    /// Handles block references by looking up corresponding blocks and recursively extracting their entities.
    /// Applies transformations (translation) through the hierarchy levels.
    /// </summary>
    /// <param name="entities">List of entities to process</param>
    /// <param name="blocks">List of all available blocks for reference lookup</param>
    /// <returns>List of leaf entities with flattened hierarchy</returns>
    private static List<Entity> GetLeafEntities(List<Entity> entities, List<Block> blocks)
    {
        return FlattenEntities([.. entities], new Point3D()); // initial translation is zero

        List<Entity> FlattenEntities(List<Entity> inEntities, Point3D translation)
        {
            var result = new List<Entity>();
            foreach (var entity in inEntities)
            {
                if (entity is BlockReference br)
                {
                    var block = blocks.SingleOrDefault(b => b.Name == br.BlockName);
                    if (block?.Entities != null && block.Entities.Any())
                    {
                        var children = FlattenEntities([.. block.Entities], translation + br.InsertionPoint - block.BasePoint);
                        if (children != null && children.Any())
                        {
                            result.AddRange(children);
                        }
                    }
                }
                else if (entity is Brep)
                {
                    var clone = entity.Clone() as Entity;
                    clone.Translate(translation.X, translation.Y, translation.Z);
                    result.Add(clone);
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Converts an entity to mesh format for rendering, applying accuracy-based tessellation.
    /// Handles both Mesh entities (direct conversion) and Brep entities (tessellation).
    /// </summary>
    /// <param name="entity">The entity to convert (Mesh or Brep)</param>
    /// <param name="accuracy">Tessellation accuracy level (0=Low, 1=Medium, 2=High)</param>
    /// <returns>Converted Mesh entity or null if conversion fails</returns>
    private Mesh GetMesh(Entity entity, int accuracy)
    {
        if (entity is Mesh mesh)
        {
            return mesh;
        }

        if (entity is Brep brep)
        {
            var type = accuracy switch
            {
                0 => StpTessellationAccuracy.Low,
                1 => StpTessellationAccuracy.Medium,
                _ => StpTessellationAccuracy.High,
            };

            var accValues = _accuracyMap[type];

            var convertedMesh = brep.ConvertToMesh(
                deviation: accValues.Deviation, 
                angleTol: accValues.Angle, 
                naturetype: Mesh.natureType.RoughSmooth,
                tesselateFaceWithHoles: true);

            convertedMesh.ColorMethod = colorMethodType.byLayer;
            convertedMesh.Regen(0.1f);

            return convertedMesh;
        }

        return null;
    }

    /// <summary>
    /// Converts STEP file unit strings to scale factors for geometry scaling.
    /// Maps common units (mm, cm, meter, inch) to appropriate scale factors.
    /// </summary>
    /// <param name="sourceUnit">Unit string from STEP file (e.g., "millimeter", "inch")</param>
    /// <returns>Scale factor for the specified unit</returns>
    private static double GetScaleFactor(string sourceUnit)
    {
        if (new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase)
            {
                { "millimeter", 1 },
                { "centimetre", 10 },
                { "meter", 1000 },
                { "inch", 25.4 },
                { "millimeters", 1 },
                { "centimeters", 10 },
                { "meters", 1000 },
                { "inches", 25.4 },
            }.TryGetValue(sourceUnit, out double value))
        {
            return value;
        }
        return 1;
    }

    /// <summary>
    /// Searches for and processes custom CONVERSION_BASED_UNIT entries in STEP files.
    /// Some files contain custom unit definitions that require parsing from raw text.
    /// </summary>
    /// <param name="path">STEP file path</param>
    /// <returns>Scale factor extracted from custom unit definitions, defaults to 1.0</returns>
    private static double ProcessConversionBasedUnit(string path)
    {
        foreach (var row in File.ReadAllLines(path))
        {
            if (row.Contains("CONVERSION_BASED_UNIT"))
            {
                var parts = row.Split(['=', '(', ')', ','], StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length >= 4)
                {
                    var id = parts[0].Trim('#', ' ');
                    var baseUnitRef = parts[3].Trim('#', ' ');
                    var conversionFactorRef = parts[2].Trim('#', ' ', '\'');

                    Console.WriteLine($"Found CONVERSION_BASED_UNIT: ID={id}, BaseUnitRef={baseUnitRef}, ConversionFactorRef={conversionFactorRef}");
                    return GetScaleFactor(conversionFactorRef.ToLower());
                }
            }
        }
        return 1;
    }
    #endregion

    #region Events
    public event EventHandler<int> LoadingPartsProgressChanged;
    #endregion
}
