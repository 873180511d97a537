/*
 * Declares the entry points and C-layout structs used to call a native slicing library. Fills are
 * created by name, run over an ExPolygonC with FillParamsC, and released with DeleteFill, while
 * FillSurface returns a native pointer. CreateSupport takes a serialized byte buffer and returns a
 * result map that is read through its size, key and value functions and released with
 * FreePrintExtractionResult. Struct fields keep declaration order, so reordering or retyping any
 * field changes the layout the native side reads.
 */
using System.Runtime.InteropServices;

public class NativeMethods
{
    private const string EngineLibrary = "slicing_engine.dll";

    [DllImport(EngineLibrary, EntryPoint = "CreateFill", CallingConvention = CallingConvention.Cdecl)]
    public static extern nint CreateFill(string type);

    [DllImport(EngineLibrary, EntryPoint = "DeleteFill", CallingConvention = CallingConvention.Cdecl)]
    public static extern void DeleteFill(nint fill);

    [DllImport(EngineLibrary, EntryPoint = "FillSurface", CallingConvention = CallingConvention.Cdecl)]
    public static extern nint FillSurface(nint fill, ref ExPolygonC expoly, ref FillParamsC fillParams);

    [DllImport(EngineLibrary, EntryPoint = "FreePolylineArray", CallingConvention = CallingConvention.Cdecl)]
    public static extern void FreePolylineArray(nint array);

    [DllImport(EngineLibrary, EntryPoint = "CreateSupport", CallingConvention = CallingConvention.Cdecl)]
    public static extern nint CreateSupport(byte[] byteArray, nint dataSize, ref SupportParamsC supportParams);

    [DllImport(EngineLibrary, EntryPoint = "FreePrintExtractionResult", CallingConvention = CallingConvention.Cdecl)]
    public static extern void FreePrintExtractionResult(nint mapPtr);

    [DllImport(EngineLibrary, EntryPoint = "GetPrintExtractionResultSize", CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetPrintExtractionResultSize(nint mapPtr);

    /// <summary>
    /// The caller allocates keys, sized from GetPrintExtractionResultSize; the blittable int array
    /// is pinned, so native writes land in it.
    /// </summary>
    [DllImport(EngineLibrary, EntryPoint = "GetPrintExtractionResultKeys", CallingConvention = CallingConvention.Cdecl)]
    public static extern void GetPrintExtractionResultKeys(nint mapPtr, int[] keys);

    /// <summary>
    /// The bool return uses the default 4-byte BOOL marshaling; result is filled only for the
    /// LayerDataC layout.
    /// </summary>
    [DllImport(EngineLibrary, EntryPoint = "GetPrintExtractionResultValue", CallingConvention = CallingConvention.Cdecl)]
    public static extern bool GetPrintExtractionResultValue(nint mapPtr, int key, out LayerDataC result);

    public struct ExPolygonC
    {
        public PolygonC contour;
        /// <summary>
        /// Native pointer paired with num_holes.
        /// </summary>
        public nint holes;
        public int num_holes;
    }

    public struct ExPolygonsC
    {
        public nint expolygon;
        public int num_expolygon;
    }

    public struct FillParamsC
    {
        public double filter_out_gap_fill;
        public float density;
        public float anchor_length;
        public float anchor_length_max;
        /// <summary>
        /// Marshaled as a 4-byte BOOL so the struct size matches a native int field.
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool dont_adjust;
        public int layer_index;
        public double layer_height;
        public double angle;
    }

    public struct LayerDataC
    {
        public nint shell;
        public nint regular_support;
        public nint interface_support;
    }

    public struct PointC
    {
        public double x;
        public double y;
    }

    public struct PolygonC
    {
        public nint points;
        public int num_points;
    }

    public struct PolylineArrayC
    {
        public nint polylines;
        public int num_polylines;
    }

    public struct PolylineC
    {
        public nint points;
        public int num_points;
    }

    public struct PrintExtractionResult
    {
        public nint layers;
    }

    public struct SupportParamsC
    {
        /// <summary>
        /// Same 4-byte BOOL layout as dont_adjust.
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool enable_support;
        public int support_type;
        public int support_style;
        public int support_threshold_angle;
        public float tree_support_branch_distance;
        public float tree_support_branch_diameter;
        public float tree_support_branch_angle;
        public float tree_support_branch_diameter_angle;
        public float initial_layer_print_height;
        public float layer_height;
    }
}
