/*
 * Lists the names of the current process's ancestors on Windows, nearest first. GetAncestorNames
 * climbs from the current process, and GetParentProcess reads each parent id through
 * NtQueryInformationProcess. The walk ends after eight steps or at the first missing parent. Each
 * child left behind is disposed, and any exception ends the walk early but keeps the names already
 * gathered.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

[SupportedOSPlatform("windows")]
internal static class ProcessLineage
{
    [DllImport("ntdll.dll", EntryPoint = "NtQueryInformationProcess")]
    private static extern int NtQueryInformationProcess(nint processHandle, int processInformationClass, ref ProcessBasicInformation processInformation, int processInformationLength, out int returnLength);

    public static string[] GetAncestorNames()
    {
        var names = new List<string>();
        Process current = null;
        try
        {
            current = Process.GetCurrentProcess();
            // With parent A and grandparent B, the result is [A, B]; the walk never returns more
            // than eight names.
            for (int depth = 0; depth < 8; depth++)
            {
                Process parent = GetParentProcess(current);
                if (parent == null)
                    break;

                names.Add(parent.ProcessName);
                current.Dispose();
                current = parent;
            }
        }
        catch (Exception ex)
        {
            // Failures, such as a parent that exits before GetProcessById runs, go to
            // LicenseManager.ajcu at Verbose level and are not rethrown.
            devDept.LicenseManager.ajcu(StringTable.ubd(-570339912), TraceLevel.Verbose, ex, false);
        }
        finally
        {
            // Each process object walked past is released at once; the last one here.
            current?.Dispose();
        }
        return names.ToArray();
    }

    private static Process GetParentProcess(Process process)
    {
        var info = default(ProcessBasicInformation);

        // Class 0 requests the basic information block, and a nonzero NTSTATUS means the query
        // failed, so the walk stops here.
        if (NtQueryInformationProcess(process.Handle, 0, ref info, Marshal.SizeOf(typeof(ProcessBasicInformation)), out _) != 0)
            return null;

        int parentId = info.InheritedFromUniqueProcessId.ToInt32();
        if (parentId <= 0)
            return null;

        Process parent = Process.GetProcessById(parentId);
        // A parent that started after its child means the id has been reused by a newer process,
        // so that process is not a real ancestor.
        if (parent.StartTime > process.StartTime)
        {
            parent.Dispose();
            return null;
        }

        return parent;
    }

    private struct ProcessBasicInformation
    {
        public nint Reserved1;
        public nint PebBaseAddress;
        public nint Reserved2;
        public nint Reserved3;
        public nint UniqueProcessId;
        public nint InheritedFromUniqueProcessId;
    }
}
