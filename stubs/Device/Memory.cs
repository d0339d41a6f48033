// Stand-in for AlveRex.DeviceUtilities.Memory, a wrapper of Coredll's GetDiskFreeSpaceEx; this one
// measures the real disk with statvfs.
using System;
using System.Runtime.InteropServices;

namespace AlveRex.DeviceUtilities
{
    public static class Memory
    {
        [DllImport("libc", SetLastError = true)]
        private static extern int statvfs64(string path, IntPtr buffer);

        /// <summary>
        /// Measures the disk that holds dir, or the program's own disk when dir is null: the bytes
        /// free to the caller, the total size and all the free bytes. Returns false, with every
        /// size 0, when the disk can't be read.
        /// </summary>
        public static bool GetDiskFreeSpaceEx(string dir, out long freeBytesAvailable, out long totalBytes, out long totalFreeBytes)
        {
            freeBytesAvailable = totalBytes = totalFreeBytes = 0;
            // struct statvfs64 starts with two unsigned longs (f_bsize, f_frsize), then the 64-bit
            // block counts f_blocks, f_bfree and f_bavail, in units of f_frsize.
            IntPtr buffer = Marshal.AllocHGlobal(256);
            try
            {
                if (statvfs64(dir ?? DeviceIni.FOLDER, buffer) != 0)
                {
                    return false;
                }
                long fragmentSize = Marshal.ReadIntPtr(buffer, IntPtr.Size).ToInt64();
                int counts = 2 * IntPtr.Size;
                totalBytes = Marshal.ReadInt64(buffer, counts) * fragmentSize;
                totalFreeBytes = Marshal.ReadInt64(buffer, counts + 8) * fragmentSize;
                freeBytesAvailable = Marshal.ReadInt64(buffer, counts + 16) * fragmentSize;
                return true;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }
    }
}
