    /*
     * Declares static P/Invoke bindings that let managed code call a native extension library
     * through one of five classes, each tied to its own DLL file name. The first four classes
     * expose the same entry points with the same signatures, so a caller can switch library by
     * changing only the class name in a call, while the last class binds a smaller set. No class
     * holds state: each method is a static extern that forwards to the native export of the same
     * name. The runtime finds and loads each DLL on the first call into it rather than at program
     * start, so a missing file raises DllNotFoundException at that first call.
     */
    using System.Runtime.InteropServices;

    /// <summary>
    /// Binds CatBktExtension.dll. It has no namespace, so it sits in the global namespace and code
    /// in HrdLogCat can reach it without a using directive.
    /// </summary>
    class CatBKTdll
    {
        /// <summary>
        /// With no MarshalAs, the bool return is marshaled as a 4-byte Win32 BOOL, so any nonzero
        /// value from native code reads as true.
        /// </summary>
        [DllImport("CatBktExtension.dll")]
        public static extern bool ExtInit();
        /// <summary>
        /// No CallingConvention is given, so the default Winapi convention applies, which is
        /// stdcall on 32-bit Windows; the native exports must use it or the stack is left
        /// unbalanced after each call.
        /// </summary>
        [DllImport("CatBktExtension.dll")]
        public static extern int ExtGetVersionDLL();
        [DllImport("CatBktExtension.dll")]
        public static extern int ExtGetVersionPrg();
        [DllImport("CatBktExtension.dll")]
        public static extern int ExtGetFrequency();
        /// <summary>
        /// The int parameter is passed by value as a 32-bit signed integer, so it can only carry
        /// values from -2,147,483,648 to 2,147,483,647.
        /// </summary>
        [DllImport("CatBktExtension.dll")]
        public static extern void ExtSetFrequency(int fr);
        [DllImport("CatBktExtension.dll")]
        public static extern void ExtExit(int n);
        [DllImport("CatBktExtension.dll")]
        public static extern int ExtGetMode();
        [DllImport("CatBktExtension.dll")]
        public static extern void ExtSetMode(int mode);
        [DllImport("CatBktExtension.dll")]
        public static extern int ExtGetFilter();
        [DllImport("CatBktExtension.dll")]
        public static extern void ExtSetFilter(int fl);
        [DllImport("CatBktExtension.dll")]
        public static extern int ExtGetSplit();
        [DllImport("CatBktExtension.dll")]
        public static extern void ExtSetSplit(int sp);
        [DllImport("CatBktExtension.dll")]
        public static extern int ExtGetSignal();
        [DllImport("CatBktExtension.dll")]
        public static extern int ExtGetSQL();
        [DllImport("CatBktExtension.dll")]
        public static extern void ExtSelectVFOA();
        [DllImport("CatBktExtension.dll")]
        public static extern void ExtSelectVFOB();
        [DllImport("CatBktExtension.dll")]
        public static extern void ExtSetVFOAB();
        /// <summary>
        /// ExtRecord, ExtPause and ExtPlay each take an int flag and return an int, and the native
        /// side decides what both values mean.
        /// </summary>
        [DllImport("CatBktExtension.dll")]
        public static extern int ExtRecord(int on);
        [DllImport("CatBktExtension.dll")]
        public static extern int ExtPause(int on);
        [DllImport("CatBktExtension.dll")]
        public static extern int ExtPlay(int on);
        /// <summary>
        /// The h argument is declared as a 32-bit int, so a caller holding an IntPtr window handle
        /// must convert it to int before making this call.
        /// </summary>
        [DllImport("CatBktExtension.dll")]
        public static extern void ExtSetHwnd(int h);
        [DllImport("CatBktExtension.dll")]
        public static extern void ExtPTT(int on);
        /// <summary>
        /// GetForegroundWindow is the standard Win32 function in user32.dll that returns the handle
        /// of the window in the foreground, received here as a 32-bit int; it can return 0 when no
        /// window is in the foreground.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int GetForegroundWindow();
    }

    /// <summary>
    /// Same 23 signatures as CatBKTdll, but bound to BktExtension.dll. Because each class names its
    /// own library, two of these DLLs can be loaded at once without their identically named exports
    /// clashing.
    /// </summary>
    class BKTdll706
    {
        [DllImport("BktExtension.dll")]
        public static extern bool ExtInit();
        [DllImport("BktExtension.dll")]
        public static extern int ExtGetVersionDLL();
        [DllImport("BktExtension.dll")]
        public static extern int ExtGetVersionPrg();
        [DllImport("BktExtension.dll")]
        public static extern int ExtGetFrequency();
        [DllImport("BktExtension.dll")]
        public static extern void ExtSetFrequency(int fr);
        [DllImport("BktExtension.dll")]
        public static extern void ExtExit(int n);
        [DllImport("BktExtension.dll")]
        public static extern int ExtGetMode();
        [DllImport("BktExtension.dll")]
        public static extern void ExtSetMode(int mode);
        [DllImport("BktExtension.dll")]
        public static extern int ExtGetFilter();
        [DllImport("BktExtension.dll")]
        public static extern void ExtSetFilter(int fl);
        [DllImport("BktExtension.dll")]
        public static extern int ExtGetSplit();
        [DllImport("BktExtension.dll")]
        public static extern void ExtSetSplit(int sp);
        [DllImport("BktExtension.dll")]
        public static extern int ExtGetSignal();
        [DllImport("BktExtension.dll")]
        public static extern int ExtGetSQL();
        [DllImport("BktExtension.dll")]
        public static extern void ExtSelectVFOA();
        [DllImport("BktExtension.dll")]
        public static extern void ExtSelectVFOB();
        [DllImport("BktExtension.dll")]
        public static extern void ExtSetVFOAB();
        [DllImport("BktExtension.dll")]
        public static extern int ExtRecord(int on);
        [DllImport("BktExtension.dll")]
        public static extern int ExtPause(int on);
        [DllImport("BktExtension.dll")]
        public static extern int ExtPlay(int on);
        [DllImport("BktExtension.dll")]
        public static extern void ExtSetHwnd(int h);
        [DllImport("BktExtension.dll")]
        public static extern void ExtPTT(int on);
        [DllImport("user32.dll")]
        public static extern int GetForegroundWindow();
    }

    /// <summary>
    /// Same signatures again, bound to BKTExtension7k.dll. Windows matches DLL file names without
    /// regard to case, so the different capitalisation among these names does not affect loading.
    /// </summary>
    class BKTdll7k
    {
        [DllImport("BKTExtension7k.dll")]
        public static extern bool ExtInit();
        [DllImport("BKTExtension7k.dll")]
        public static extern int ExtGetVersionDLL();
        [DllImport("BKTExtension7k.dll")]
        public static extern int ExtGetVersionPrg();
        [DllImport("BKTExtension7k.dll")]
        public static extern int ExtGetFrequency();
        [DllImport("BKTExtension7k.dll")]
        public static extern void ExtSetFrequency(int fr);
        [DllImport("BKTExtension7k.dll")]
        public static extern void ExtExit(int n);
        [DllImport("BKTExtension7k.dll")]
        public static extern int ExtGetMode();
        [DllImport("BKTExtension7k.dll")]
        public static extern void ExtSetMode(int mode);
        [DllImport("BKTExtension7k.dll")]
        public static extern int ExtGetFilter();
        [DllImport("BKTExtension7k.dll")]
        public static extern void ExtSetFilter(int fl);
        [DllImport("BKTExtension7k.dll")]
        public static extern int ExtGetSplit();
        [DllImport("BKTExtension7k.dll")]
        public static extern void ExtSetSplit(int sp);
        [DllImport("BKTExtension7k.dll")]
        public static extern int ExtGetSignal();
        [DllImport("BKTExtension7k.dll")]
        public static extern int ExtGetSQL();
        [DllImport("BKTExtension7k.dll")]
        public static extern void ExtSelectVFOA();
        [DllImport("BKTExtension7k.dll")]
        public static extern void ExtSelectVFOB();
        [DllImport("BKTExtension7k.dll")]
        public static extern void ExtSetVFOAB();
        [DllImport("BKTExtension7k.dll")]
        public static extern int ExtRecord(int on);
        [DllImport("BKTExtension7k.dll")]
        public static extern int ExtPause(int on);
        [DllImport("BKTExtension7k.dll")]
        public static extern int ExtPlay(int on);
        [DllImport("BKTExtension7k.dll")]
        public static extern void ExtSetHwnd(int h);
        [DllImport("BKTExtension7k.dll")]
        public static extern void ExtPTT(int on);
        [DllImport("user32.dll")]
        public static extern int GetForegroundWindow();
    }

    /// <summary>
    /// Same signatures, bound to BktExtension71k.dll.
    /// </summary>
    class BKTdll71k
    {
        [DllImport("BktExtension71k.dll")]
        public static extern bool ExtInit();
        [DllImport("BktExtension71k.dll")]
        public static extern int ExtGetVersionDLL();
        [DllImport("BktExtension71k.dll")]
        public static extern int ExtGetVersionPrg();
        [DllImport("BktExtension71k.dll")]
        public static extern int ExtGetFrequency();
        [DllImport("BktExtension71k.dll")]
        public static extern void ExtSetFrequency(int fr);
        [DllImport("BktExtension71k.dll")]
        public static extern void ExtExit(int n);
        [DllImport("BktExtension71k.dll")]
        public static extern int ExtGetMode();
        [DllImport("BktExtension71k.dll")]
        public static extern void ExtSetMode(int mode);
        [DllImport("BktExtension71k.dll")]
        public static extern int ExtGetFilter();
        [DllImport("BktExtension71k.dll")]
        public static extern void ExtSetFilter(int fl);
        [DllImport("BktExtension71k.dll")]
        public static extern int ExtGetSplit();
        [DllImport("BktExtension71k.dll")]
        public static extern void ExtSetSplit(int sp);
        [DllImport("BktExtension71k.dll")]
        public static extern int ExtGetSignal();
        [DllImport("BktExtension71k.dll")]
        public static extern int ExtGetSQL();
        [DllImport("BktExtension71k.dll")]
        public static extern void ExtSelectVFOA();
        [DllImport("BktExtension71k.dll")]
        public static extern void ExtSelectVFOB();
        [DllImport("BktExtension71k.dll")]
        public static extern void ExtSetVFOAB();
        [DllImport("BktExtension71k.dll")]
        public static extern int ExtRecord(int on);
        [DllImport("BktExtension71k.dll")]
        public static extern int ExtPause(int on);
        [DllImport("BktExtension71k.dll")]
        public static extern int ExtPlay(int on);
        [DllImport("BktExtension71k.dll")]
        public static extern void ExtSetHwnd(int h);
        [DllImport("BktExtension71k.dll")]
        public static extern void ExtPTT(int on);
        [DllImport("user32.dll")]
        public static extern int GetForegroundWindow();
    }       

    /// <summary>
    /// Binds only four exports of BktExtension73k.dll: ExtInit, ExtSetFrequency, ExtSetMode and
    /// ExtSetHwnd. Calling any other Ext method through this class will not compile, so a caller
    /// that selects this library is limited to these four.
    /// </summary>
    class BKTdll73k
    {
        [DllImport("BktExtension73k.dll")]
        public static extern bool ExtInit();
        [DllImport("BktExtension73k.dll")]
        public static extern void ExtSetFrequency(int fr);
        [DllImport("BktExtension73k.dll")]
        public static extern void ExtSetMode(int mode);
        [DllImport("BktExtension73k.dll")]
        public static extern void ExtSetHwnd(int h);
    }
