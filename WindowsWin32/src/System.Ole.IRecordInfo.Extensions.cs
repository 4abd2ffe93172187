using System.CodeDom.Compiler;
using Windows.Win32.Foundation;
using Windows.Win32.System.Ole;
using Windows.Win32.System.Variant;

namespace Windows.Win32;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.269+368685089b.RR")]
internal static class System_Ole_IRecordInfo_Extensions
{
    internal static unsafe HRESULT GetGuid(this IRecordInfo.Interface @this, out Guid pguid)
    {
        fixed (Guid* pguidLocal = &pguid)
        {
            return @this.GetGuid(pguidLocal);
        }
    }

    internal static unsafe HRESULT GetSize(this IRecordInfo.Interface @this, out uint pcbSize)
    {
        fixed (uint* pcbSizeLocal = &pcbSize)
        {
            return @this.GetSize(pcbSizeLocal);
        }
    }

    internal static unsafe HRESULT GetField(this IRecordInfo.Interface @this, void* pvData, string szFieldName, out VARIANT pvarField)
    {
        fixed (VARIANT* pvarFieldLocal = &pvarField)
        fixed (char* szFieldName2 = szFieldName)
        {
            PCWSTR szFieldNameLocal = szFieldName2;
            return @this.GetField(pvData, szFieldNameLocal, pvarFieldLocal);
        }
    }

    internal static unsafe HRESULT GetFieldNoCopy(this IRecordInfo.Interface @this, void* pvData, string szFieldName, out VARIANT pvarField, out void* ppvDataCArray)
    {
        fixed (void** ppvDataCArrayLocal = &ppvDataCArray)
        fixed (VARIANT* pvarFieldLocal = &pvarField)
        fixed (char* szFieldName2 = szFieldName)
        {
            PCWSTR szFieldNameLocal = szFieldName2;
            return @this.GetFieldNoCopy(pvData, szFieldNameLocal, pvarFieldLocal, ppvDataCArrayLocal);
        }
    }

    internal static unsafe HRESULT PutField(this IRecordInfo.Interface @this, uint wFlags, void* pvData, string szFieldName, in VARIANT pvarField)
    {
        fixed (VARIANT* pvarFieldLocal = &pvarField)
        fixed (char* szFieldName2 = szFieldName)
        {
            PCWSTR szFieldNameLocal = szFieldName2;
            return @this.PutField(wFlags, pvData, szFieldNameLocal, pvarFieldLocal);
        }
    }

    internal static unsafe HRESULT PutFieldNoCopy(this IRecordInfo.Interface @this, uint wFlags, void* pvData, string szFieldName, in VARIANT pvarField)
    {
        fixed (VARIANT* pvarFieldLocal = &pvarField)
        fixed (char* szFieldName2 = szFieldName)
        {
            PCWSTR szFieldNameLocal = szFieldName2;
            return @this.PutFieldNoCopy(wFlags, pvData, szFieldNameLocal, pvarFieldLocal);
        }
    }

    internal static unsafe HRESULT GetFieldNames(this IRecordInfo.Interface @this, ref uint pcNames, Span<BSTR> rgBstrNames)
    {
        fixed (BSTR* rgBstrNamesLocal = &rgBstrNames.GetPinnableReference())
        fixed (uint* pcNamesLocal = &pcNames)
        {
            return @this.GetFieldNames(pcNamesLocal, rgBstrNamesLocal);
        }
    }

    internal static unsafe HRESULT RecordCreateCopy(this IRecordInfo.Interface @this, void* pvSource, out void* ppvDest)
    {
        fixed (void** ppvDestLocal = &ppvDest)
        {
            return @this.RecordCreateCopy(pvSource, ppvDestLocal);
        }
    }
}
