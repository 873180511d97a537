/*
 * Regroups micro layers by session-set group id and turns the prepared post-processing blocks into
 * G-code and a generation result. BuildLayerGroups makes one full set of rebuilt micro layers per
 * group id, taking each group's full mask data, and then disposes the originals. BuildResult runs
 * the pipeline: it estimates time, picks a post processor from the machine type, inserts extra
 * blocks into the list, post-processes, and attaches metadata to the result. GenerateAsync2
 * follows the same steps asynchronously and streams the output to a writer. The static helpers
 * insert G-code comment headers at index 1 of the block list or read a version string from an
 * embedded JSON resource.
 */
using System.Text;
using Aura2.EntityFiller;
using Aura2.EntityFiller.Mask;
using Aura2.EntityFiller.MicroLayer;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.LayersStruct;
using Aura2.LayersStruct.PrintLayer;
using Aura2.LayersStruct.PPBlocksCollection;
using Aura2.Aura.Models;
using Aura2.Aura.Models.Entities.PrintData;
using Aura2.Aura.Models.Enums;
using Aura2.PostProcessors;
using Aura2.PostProcessors.Blocks;
using Aura2.PostProcessors.Time;
using Aura2.Aura.Engine.Util.Services;
using Aura2.Slicer;
using Newtonsoft.Json.Linq;
using System.Reflection;
using Aura2.SettingsDB.Models;

namespace Aura2.SlicingEngine
{
    public partial class SlicingEngine : ISlicingEngine, IGenerationResultBuilder
    {
        #region private methods

        /// <summary>
        /// Each input micro layer is copied once for every distinct group id. For example, if the
        /// helper data holds ids 3, 1 and 3, this builds group 1 and then group 3, and each group
        /// has as many micro layers as the input. The input micro layers are disposed before
        /// returning, so callers must not use them afterwards.
        /// </summary>
        private List<(List<MicroLayerBase> microLayerBases, SessionSet sessionSet)> BuildLayerGroups(Dictionary<ITriangleMask, (List<LayerData> masksLayers, SessionSet sessionSet)> sessionsLayers, IReadOnlyCollection<MicroLayerBase> microLayerBases, GenerationService? service, CancellationToken ct)
        {
            ct.ThrowIfCancellationRequested();

            var result = new List<(List<MicroLayerBase> microLayerBases, SessionSet sessionSet)>();

            // Distinct followed by OrderBy puts the groups in ascending group-id order.
            var fillerHelperDatas = microLayerBases.SelectMany(o => o.FillHelperAdditionalDatas)
                .Select(o => o.SsGroupId)
                .Distinct().OrderBy(o => o).ToList();

            foreach (var fillerHelperData in fillerHelperDatas)
            {
                ct.ThrowIfCancellationRequested();

                var microLayers = new List<MicroLayerBase>();
                // First throws if no mask key has this group id, so every group id found in the
                // micro layers needs an entry in sessionsLayers. The session set of the first
                // matching entry is used for the whole group.
                var firstMask = sessionsLayers.First(s => s.Key.SsGroupId == fillerHelperData);
                var sessionSet = firstMask.Value.sessionSet;

                foreach (var microLayer in microLayerBases)
                {
                    ct.ThrowIfCancellationRequested();

                    // A null full mask means the new micro layer keeps the original's layer entity
                    // and session set, and its hatch list is empty.
                    EntityFiller.Mask.FullMask fullMask = microLayer.GetFullMask(fillerHelperData);
                    var microLayerType = microLayer.GetType();

                    MicroLayerBase microLayerNew;
                    // The check compares exact runtime types, so a type derived from one of these
                    // three falls through to the throw. All three constructors take the same
                    // arguments.
                    if (microLayerType == typeof(MicroLayerFirst)) 
                        microLayerNew = new MicroLayerFirst(entityFillerFactory, microLayer.Index, microLayer.BeginPrintZMicroLayer, microLayer.EndPrintZMicroLayer, (fullMask != null ? fullMask.layerEntity : microLayer.layerEntity), layerStructFactory, fullMask?.SessionSet ?? microLayer.SessionSet, utilHelpers, entityFillerHelper, entityFillerFactory);
                    else if (microLayerType == typeof(MicroLayerMacro)) 
                        microLayerNew = new MicroLayerMacro(entityFillerFactory, microLayer.Index, microLayer.BeginPrintZMicroLayer, microLayer.EndPrintZMicroLayer, (fullMask != null ? fullMask.layerEntity : microLayer.layerEntity), layerStructFactory, fullMask?.SessionSet ?? microLayer.SessionSet, utilHelpers, entityFillerHelper, entityFillerFactory);
                    else if (microLayerType == typeof(MicroLayerRegular))
                        microLayerNew = new MicroLayerRegular(entityFillerFactory, microLayer.Index, microLayer.BeginPrintZMicroLayer, microLayer.EndPrintZMicroLayer, (fullMask != null ? fullMask.layerEntity : microLayer.layerEntity), layerStructFactory, fullMask?.SessionSet ?? microLayer.SessionSet, utilHelpers, entityFillerHelper, entityFillerFactory);
                    else throw new Exception("Unknewn MicroLayer type" + microLayerType.Name);
                    // Data is copied from the original before disposal. The point-object and
                    // point-count dictionaries are passed as new Dictionary instances, so the new
                    // micro layer does not share those two maps with the original.
                    microLayer.CopyMicrolayersData(microLayerNew);
                    microLayerNew.FillPrintersigns(microLayer.PrintersignLayer);
                    microLayerNew.FillMicroSensors(microLayer.MicroSensorsDict);
                    microLayerNew.FillMicroPointObjectsOnMicrolayers(new Dictionary<int, BoundingBox>(microLayer.MicroPointObjectsOnMicrolayers));
                    microLayerNew.FillPointCount(new Dictionary<int, int>(microLayer.PointsCountInMicrolayer));
                    microLayerNew.FillPolygonCount(microLayer.PolygonsCountInMicrolayer);
                    // The hatches become an empty collection when the mask is missing or its
                    // Hatches is null, so FillHatches never gets null.
                    var fullMaskHatches = fullMask == null ? new() : fullMask.Hatches;
                    if (fullMaskHatches == null) fullMaskHatches = new();
                    microLayerNew.FillHatches(fullMaskHatches, microLayer.BeginPrintZMicroLayer, microLayer.EndPrintZMicroLayer, microLayer.Index);

                    microLayers.Add(microLayerNew);
                }

                result.Add(new(microLayers, sessionSet));
            }

            // Disposal comes after every group is built because each group reads from every
            // original micro layer. Disposing inside the group loop would leave later groups
            // reading from disposed objects.
            foreach (var microLayer in microLayerBases)
            {
                ct.ThrowIfCancellationRequested();

                microLayer.Dispose();
            }

            ct.ThrowIfCancellationRequested();

            return result;
        }

        /// <summary>
        /// Prepares the post-processor chain, adjusts the post-processors list,
        /// and constructs the generation result with all associated metadata.
        /// </summary>
        private IGenerationResult BuildResult(
            IGenerationResultBuilder generationResultBuilder,
            SessionSet sessionSet,
            List<PrintLayerMacro> printLayers,
            IPPBlocksCollectionBuilder ppBlocksCollectionBuilder,
            GenerationService? service,
            CancellationToken ct)
        {
            // The block count is read before any blocks are inserted and sets the profiler step
            // total. For example, 10 blocks give 2 * 10 + 3 = 23 steps.
            var ppBlocksCollection = ppBlocksCollectionBuilder.BuildPPBlocksCollection();

            int postprocessorsCount = ppBlocksCollection.Count;
            ct.ThrowIfCancellationRequested();

            //Generating time consumption data for all generations except charon
            var timePlanner = new TimePlanner(sessionSet.GetConsideringDataCollector()); 

            Profiler.Start(service, CustomTags.C5004, ProfileKeys.EngMain, 2 * postprocessorsCount + 3, "PPMagicaCybernator");

            TimeConsumption timeConsumption;
            // For charon machines, PostProcessorSk3 computes the time from the current printer
            // settings. Every other machine type uses TimePlanner.
            if (sessionSet.PrintingMachineType == PostprocessorType.charon)
            {
                var postProcessorSk3 = new PostProcessorSk3();
                postProcessorSk3.Logger = Logger;
                postProcessorSk3.MachineCode = sessionSet.CustomMachineCode;
                postProcessorSk3.MachineName = sessionSet.PrintingMachineName;
                // The callback sends a C5002 progress message. When service is null, the ?.
                // operator skips the message.
                timeConsumption = postProcessorSk3.Calculate(ppBlocksCollection, sessionSet.GetCurrentPrinterSetting(), ct, () => service?.SendMessage(CustomTags.C5002));
            }
            else
                timeConsumption = timePlanner.Calculate(ppBlocksCollection, ct, () => service?.SendMessage(CustomTags.C5001));

            ct.ThrowIfCancellationRequested();

            // The total layer count is the sum of LayerCount over all print layers. It is used in
            // the summary header and in the result.
            int totalLayerCount = printLayers.Sum(o => o.LayerCount);

            PostProcessor postProcessor;
            var postProcessorType = sessionSet.PrintingMachineType;
            // The machine type chooses the post processor, and any type not listed throws. The
            // charon branch creates a new PostProcessorSk3 instance, separate from the one used
            // for the time estimate above.
            if (postProcessorType is PostprocessorType.pre)
                postProcessor = new PostProcessorNull();
            else if (postProcessorType is PostprocessorType.pre_multicolor)
                postProcessor = new PostProcessorPreMulticolor();
            else if (postProcessorType is PostprocessorType.smoothing)
                postProcessor = new PostProcessorSmoothing();
            else if (postProcessorType is PostprocessorType.charon)
                postProcessor = new PostProcessorSk3();
            else
                throw new Exception($"unknown Post Processor type");

            var printerState = sessionSet.GetCurrentPrinterSetting();

            bool charonPP = postProcessorType == PostprocessorType.charon;
            ct.ThrowIfCancellationRequested();
            // Both helpers take the list by ref. The summary block is inserted at index 1 after
            // BuildPostProcessBlock has changed the list, so it lands right after whatever block
            // is then first.
            BuildPostProcessBlock(ref ppBlocksCollection, charonPP);
            AppendSummaryBlock(ref ppBlocksCollection, sessionSet, printerState.SlotDatas, totalLayerCount);

            ct.ThrowIfCancellationRequested();
            // The post processor gets the total time estimated before the blocks were added. It
            // returns the clean G-code, the gems and the slot data used below.
            var postProcessedLayers = postProcessor.PostProcess(ppBlocksCollection, printerState, timeConsumption.Total, ct, () => service?.SendMessage(CustomTags.C5005));

            ct.ThrowIfCancellationRequested();

            // The result is built from the post-processed output together with the original print
            // layers, the time estimate and the layer count.
            var generationResult = generationResultBuilder.BuildGenerationResult(sessionSet, postProcessedLayers.clearGcode, printLayers, postProcessedLayers.gems, postProcessedLayers.slotDatas, timeConsumption, totalLayerCount, triangleModels);

            ct.ThrowIfCancellationRequested();

            // The metadata gets the material summary serialized from the post-processed slot data,
            // the estimated total time, and the UTC time at which the result was finished.
            Metadata.SetGenerationSummary(generationResult, PrinterStateExtensions.SerializeMaterialData(postProcessedLayers.slotDatas, sessionSet.Material, sessionSet.Composite, ct));
            Metadata.SetGenerationTime(generationResult, timeConsumption.Total);
            Metadata.SetGenerationTimestamp(generationResult, DateTime.UtcNow);

            ct.ThrowIfCancellationRequested();
            // End and Stop close the profiler section that was opened with the same
            // "PPMagicaCybernator" key.
            Profiler.End(service, "PPMagicaCybernator");
            Profiler.Stop(service, "PPMagicaCybernator");

            return generationResult;
        }

        /// <summary>
        /// The async pipeline mirrors BuildResult but always uses TimePlanner, even for charon.
        /// Post-processing goes through FinalizeToGcodeAsync, which writes to commandsWriter and
        /// can take ready addendums and report progress. It builds no generation result and sets no
        /// metadata.
        /// </summary>
        private async Task<IGenerationResult> GenerateAsync2(
            SessionSet sessionSet,
            List<PrintLayerMacro> printLayers,
            IPPBlocksCollectionBuilder ppBlocksCollectionBuilder,
            TextWriter? commandsWriter,
            GenerationService? service,
            CancellationToken ct,
            IEnumerable<IReadOnlyList<PPBlock>>? readyAddendums = null,
            Action<string>? progressReporter = null)
        {
            var ppBlocksCollection = ppBlocksCollectionBuilder.BuildPPBlocksCollection();

            int postprocessorsCount = ppBlocksCollection.Count;
            ct.ThrowIfCancellationRequested();

            var timePlanner = new TimePlanner(sessionSet.GetConsideringDataCollector());
            ct.ThrowIfCancellationRequested();

            Profiler.Start(service, CustomTags.C5004, ProfileKeys.EngMain, 2 * postprocessorsCount + 3, "PPMagicaCybernator");

            // The C5001 progress message here also carries the machine name.
            TimeConsumption timeConsumptionBeforePP
                = await timePlanner.CalculateAsync(ppBlocksCollection, ct,
                    () => service?.SendMessage(CustomTags.C5001, sessionSet.PrintingMachineName));
            ct.ThrowIfCancellationRequested();

            int totalLayerCount = printLayers.Sum(o => o.LayerCount);

            PostProcessor postProcessor;
            var postProcessorType = sessionSet.PrintingMachineType;
            if (postProcessorType is PostprocessorType.pre)
                postProcessor = new PostProcessorNull();
            else if (postProcessorType is PostprocessorType.pre_multicolor)
                postProcessor = new PostProcessorPreMulticolor();
            else if (postProcessorType is PostprocessorType.smoothing)
                postProcessor = new PostProcessorSmoothing();
            else if (postProcessorType is PostprocessorType.charon)
                postProcessor = new PostProcessorSk3();
            else
                throw new Exception($"unknown Post Processor type");

            var printerState = sessionSet.GetCurrentPrinterSetting();

            bool charonPP = postProcessorType == PostprocessorType.charon;
            BuildPostProcessBlock(ref ppBlocksCollection, charonPP);
            AppendSummaryBlock(ref ppBlocksCollection, sessionSet, printerState.SlotDatas, totalLayerCount);

            ct.ThrowIfCancellationRequested();
            progressReporter?.Invoke("Post-processing started");
            // A progress wrapper is made only when a reporter is given. Each ProgressEvent becomes
            // the fixed text "Post-processing ", and the event's own data is not passed on.
            var postProcessedLayers = await postProcessor.FinalizeToGcodeAsync(ppBlocksCollection, commandsWriter, ct,
                readyAddendums,
                progressReporter is null ? null : new Action<ProgressEvent>((ProgressEvent ev) => progressReporter("Post-processing ")));
            progressReporter?.Invoke("Post-processing completed");
            ct.ThrowIfCancellationRequested();

            // The count sent with C5003 is the block count taken before the post-process and
            // summary blocks were inserted.
            service?.SendMessage(CustomTags.C5003, sessionSet.PrintingMachineName, "", postprocessorsCount + 0);

            ct.ThrowIfCancellationRequested();

            Profiler.End(service, "PPMagicaCybernator");
            Profiler.Stop(service, "PPMagicaCybernator");

            return null;
        }

        /// <summary>
        /// The block is a G-code comment header, with every line starting with ';', holding the
        /// engine version, local date and time, execution time and layer count. Insert at index 1
        /// needs at least one block already in the list, or it throws ArgumentOutOfRangeException.
        /// </summary>
        private static void AppendSummaryBlock(ref List<PPBlock> pPBlocks, SessionSet sessionSet, List<SlotData> slotDatas, int totalLayerCount)
        {
            string engineVersion = Version.GetSlicingEngineVersion();

            var sb = new StringBuilder();
            // The embedded CRLF pairs make this single AppendLine write three header lines.
            sb.AppendLine($"; Custom Gcode start:\r\n;   Created by Aura {engineVersion}\r\n;   Date/Time: {System.DateTime.Now.ToShortDateString()} {System.DateTime.Now.ToShortTimeString()}");
            sb.AppendLine($";   Execution time: {ParseTimeConsumption(sessionSet.GetConsideringDataCollector()).Total}");
            sb.AppendLine($";   Total layer count: {totalLayerCount}");
            sb.AppendLine("; Custom Gcode end");
            // The cast to PPBlock throws InvalidCastException if LoadStringBlock returns an object
            // of an incompatible type.
            var newBlock = CustomText.LoadStringBlock(sb.ToString());

            pPBlocks.Insert(1, (PPBlock)newBlock);
        }

        /// <summary>
        /// Injects machine-specific log/debug headers near the top of the block list.
        /// </summary>
        private static void AppendDetailBlock(ref List<PPBlock> pPBlocks, SessionSet sessionSet, List<SlotData> slotDatas, int typeTime)
        {
            // This header also goes in at index 1, so whichever of the two headers is inserted
            // later ends up ahead of the earlier one.
            string engineVersion = Version.GetSlicingEngineVersion();

            var bdm = new StringBuilder();
            bdm.AppendLine($";   Engineversion: {engineVersion}\r\n;   Date/Time: {System.DateTime.Now.ToShortDateString()} {System.DateTime.Now.ToShortTimeString()}");
            var v = ParseTimeConsumption(sessionSet.GetConsideringDataCollector());
            bdm.AppendLine($";   Execution time: {v.Total}");
            bdm.AppendLine($";   Material sum: {PrinterStateExtensions.SerializeMaterialData(sessionSet, slotDatas)}");
            bdm.AppendLine($";   Processing time: {typeTime}");

            pPBlocks.Insert(1, (PPBlock)CustomText.LoadStringBlock(bdm.ToString()));
        }

        /// <summary>
        /// Reads the "version" field of the embedded resource buildinfo.json from the assembly that
        /// holds BuildInfo2. It returns "unknown" when the resource is missing, the field is absent
        /// or null, or any exception occurs, such as a JSON parse error.
        /// </summary>
        private static string ReadEmbeddedJsonValue()
        {
            try
            {
                using var stream = typeof(BuildInfo2).Assembly.GetManifestResourceStream("buildinfo.json");
                if (stream == null)
                    return "unknown";

                using var reader = new StreamReader(stream);
                return JObject.Parse(reader.ReadToEnd())["version"]?.ToString() ?? "unknown";
            }
            catch (Exception)
            {
                return "unknown";
            }
        }

        #endregion
    }
}
