// The module's native types: value types of the native size, read and written through pointers.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Eight bytes whose value points at NUL-ended UTF-16 text, as Example.cs reads it. InitString or
/// InitStringFromWide fill it and FreeString releases it. Arrays of it step 8 bytes per element,
/// which is why a string vector's capacity in bytes is its element count times 8.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct CNString
{
}

/// <summary>
/// An 8-byte handle slot: InitObject leaves it reading as null, SetHandleTarget (through a
/// NativeHandle cast) gives it a target, and each Destroy call leaves it zero. DestroyObject frees
/// it as a NativeHandle, so the two share this layout.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct CMObject
{
}

/// <summary>
/// The 8-byte slot that GetHandleTarget and SetHandleTarget read and write and FreeHandle releases;
/// CMObject and CMLineWidth are cast to it.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct NativeHandle
{
}

/// <summary>
/// Holds the same slot as CMObject: ObjectTests destroys a CMObject through a cast to this type, to
/// CMFeatureLayer and to CMGroupLayer, and each leaves the slot zero.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct CMMap
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct CMIMapLayer
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct CMFeatureLayer
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct CMGroupLayer
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct CMFeatureGeometry
{
}

/// <summary>
/// InitLineWidth stores a LineWidth of the given width as the target, and DestroyLineWidth leaves
/// the slot zero.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct CMLineWidth
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct CMVisibleRange
{
}

/// <summary>
/// Lives on the stack in InitializeOnLoad for the length of InitializeModule, between
/// InitLanguageSupport and ReleaseLanguageSupport.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct LanguageSupport
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ErrorMessageHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct InterfacePtr
{
}

/// <summary>
/// Each struct from here to IMCurveArrayPtr is 8 bytes and shares its name, less the Ptr ending,
/// with an 8-byte struct in MXT.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IMMapPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IMIMapLayerPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IMLabelLayerDataPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IMValueRenderThemePtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IMClassRenderThemePtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IMFeatureStyleOverridesPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IMFeatureLayerPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IMTablePtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IMRingPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IMLineStringPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IMCoordSysPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IMColumnsPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IMFeaturePtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IMBasePointStylePtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IMAreaStylePtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IMCompositeStylePtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IMSimpleLineStylePtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IMFeatureGeometryPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IMFieldPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IMStylePtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IMVisibleRangePtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IMGraphicsPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IMFieldArrayPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IMLineStringArrayPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IMFeatureGeometryArrayPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IDPointArrayPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IColorRefArrayPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct INStringArrayPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IDoubleArrayPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IMTextStylePtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IMRingArrayPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IMCurveArrayPtr
{
}

/// <summary>
/// Twenty-four bytes, room for three 8-byte slots, as in every NativeBlock24 type;
/// NativeBlock24Twelve shows one such layout.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct NativeBlock24Four
{
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct NativeBlock24Six
{
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct NativeBlock24Seven
{
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct NativeBlock24Eight
{
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct NativeBlock24Nine
{
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct NativeBlock24Ten
{
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct NativeBlock24Eleven
{
}

/// <summary>
/// TidyStringVector reads it as three CNString pointers: the first element, the end of the used
/// elements and the end of capacity. With a null first, nothing is freed. Otherwise each used
/// string is freed, then (capacity end minus first) times 8 bytes, and all three slots are zeroed.
/// StorageTests fills it with 600 strings, which is 4800 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct NativeBlock24Twelve
{
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct NativeBlock24Thirteen
{
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct NativeBlock24Fourteen
{
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct NativeBlock24Fifteen
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct NativeBlock16One
{
}

/// <summary>
/// Sixteen bytes. StorageTests fills it with a sentinel head pointer and a node count, the layout
/// Element40Storage has, and expects ReleaseBlock16Six to leave both slots zero.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct NativeBlock16Six
{
}

/// <summary>
/// Declares no size, so its managed size is one byte, as with the three structs after it; a copy by
/// value moves a single byte.
/// </summary>
[NativeCppClass]
internal struct NativeStringData
{
}

[NativeCppClass]
internal struct __std_exception_data
{
}

[NativeCppClass]
internal struct _s__ThrowInfo
{
}

[NativeCppClass]
internal struct _EXCEPTION_POINTERS
{
}

namespace MXT
{
	/// <summary>
	/// Eight bytes, like every struct in MXT; IMMapPtr pairs with it by name.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IMMap
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IMIMapLayer
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IMLabelLayerData
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IMValueRenderTheme
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IMClassRenderTheme
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IMFeatureStyleOverrides
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IMFeatureLayer
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IMTable
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IMRing
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IMLineString
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IMCoordSys
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IMColumns
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IMFeature
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IMBasePointStyle
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IMAreaStyle
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IMCompositeStyle
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IMSimpleLineStyle
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IMFeatureGeometry
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IMField
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IMStyle
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IMVisibleRange
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IMGraphics
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IMFieldArray
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IMLineStringArray
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IMFeatureGeometryArray
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IDPointArray
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IColorRefArray
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct INStringArray
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IDoubleArray
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IMTextStyle
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IMRingArray
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IMCurveArray
	{
	}

	/// <summary>
	/// Eight bytes, with no Ptr struct of the same name.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IMException
	{
	}

	/// <summary>
	/// Fourteen members numbered 0 to 13 in an order that differs from DistanceUnit's:
	/// miUNITCENTIMETER is 0 while DistanceUnit's 0 is Mile, so a plain cast would pair centimetres
	/// with miles. MappingTests checks the round trip and that 99 maps to the meter member either
	/// way.
	/// </summary>
	internal enum eDistanceUnit
	{
		miUNITCENTIMETER,
		miUNITCHAIN,
		miUNITDEGREE,
		miUNITFOOT,
		miUNITINCH,
		miUNITKILOMETERS,
		miUNITLINK,
		miUNITMETER,
		miUNITMILE,
		miUNITMILLIMETER,
		miUNITNAUTICALMILE,
		miUNITROD,
		miUNITSURVEYFOOT,
		miUNITYARD,
	}

	/// <summary>
	/// Seventeen members, each an MIDbType name with MXT_ before it and in the same order, so both
	/// enums number each pair alike: CHAR and MXT_CHAR are 0, through NUMERIC and MXT_NUMERIC at
	/// 16. GetmxtDataType maps an unlisted value to MXT_CHAR.
	/// </summary>
	internal enum eDataType
	{
		MXT_CHAR,
		MXT_SMALLINT,
		MXT_INTEGER,
		MXT_DECIMAL,
		MXT_FLOAT,
		MXT_SMALLFLOAT,
		MXT_LOGICAL,
		MXT_VARCHAR,
		MXT_VARBINARY,
		MXT_DATETIME,
		MXT_GUID,
		MXT_OBJECT,
		MXT_SERIAL,
		MXT_GEOMETRY,
		MXT_NONE,
		MXT_BINARY,
		MXT_NUMERIC,
	}

	/// <summary>
	/// Fifteen members, GeometryType's names with GeometryType before them and in the same order,
	/// so Collection and GeometryTypeCollection are both 0. An unlisted GeometryType maps to
	/// GeometryTypeCubicSpline, not to the zero member.
	/// </summary>
	internal enum eGeometryType
	{
		GeometryTypeCollection,
		GeometryTypeCubicSpline,
		GeometryTypeEllipse,
		GeometryTypeLine,
		GeometryTypeLineString,
		GeometryTypeMultiPoint,
		GeometryTypeMultiPolygon,
		GeometryTypePoint,
		GeometryTypePolygon,
		GeometryTypeRegion,
		GeometryTypeText,
		GeometryTypeArc,
		GeometryTypeCurve,
		GeometryTypeRectangle,
		GeometryTypeRoundedRectangle,
	}

	/// <summary>
	/// No members: any value it holds comes from a cast, and its default is 0.
	/// </summary>
	internal enum eVisibleRangeType
	{
	}
}

namespace std
{
	/// <summary>
	/// Forty-eight bytes, the node size TidyElement48Storage frees with; a node begins with its
	/// next and previous pointers.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 48)]
	[NativeCppClass]
	internal struct Element48
	{
	}

	/// <summary>
	/// Forty bytes, the node size TidyElement40Storage frees with; StorageTests links three of them
	/// in a ring through their first two slots.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 40)]
	[NativeCppClass]
	internal struct Element40
	{
	}

	/// <summary>
	/// One byte, the least a struct can take, as with the other Alloc types, ListAllocator,
	/// ContainerBase and __clr_placement_new_t. TidyElement48Storage takes one but never reads it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct Element48Alloc
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct Element40Alloc
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct FieldPtrVectorAlloc
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct LineStringPtrVectorAlloc
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct RingPtrVectorAlloc
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct InterfacePtrVectorAlloc
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct FeatureGeometryPtrVectorAlloc
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct FeaturePtrVectorAlloc
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct StringVectorAlloc
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct UIntVectorAlloc
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct DoubleVectorAlloc
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct PointVectorAlloc
	{
	}

	/// <summary>
	/// DestroyListAllocator does nothing with it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct ListAllocator
	{
	}

	/// <summary>
	/// OrphanContainer does nothing with it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct ContainerBase
	{
	}

	/// <summary>
	/// Sixteen bytes: slot 0 points at the sentinel head node and slot 1 holds the count.
	/// TidyNodeList frees each node from head's next round to head, then head itself, and zeroes
	/// both slots; with a null head it only zeroes them. For the ring head, A, B, it frees A, then
	/// B, then head.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	[NativeCppClass]
	internal struct Element40Storage
	{
	}

	/// <summary>
	/// Has the same two slots as Element40Storage, but with 48-byte nodes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	[NativeCppClass]
	internal struct Element48Storage
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 32)]
	[NativeCppClass]
	internal struct WideStringValue
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	[NativeCppClass]
	internal struct ListSizeHolder
	{
	}
}

namespace NCC
{
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IRefCount
	{
	}
}

namespace WS
{
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	[NativeCppClass]
	internal struct DPOINT
	{
	}
}

namespace CppImplementationDetails
{
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct __clr_placement_new_t
	{
	}
}
