/*
 * Declares the managed entry points into a native library through P/Invoke, each using the cdecl
 * calling convention. Most calls take the IntPtr context returned by InitializeContext. Entities
 * are addressed by UIntPtr ids, such as those returned from CreateEntity or GetEntityId, and
 * components by 16-bit ids. Outgoing strings are marshaled as ANSI, while strings coming back
 * arrive as raw pointers the caller must read itself. Callbacks are delegates turned into native
 * function pointers, which stay valid only while the managed delegate is reachable, so callers
 * must keep references to them. No state is held on the managed side.
 */
using System;
using System.Runtime.InteropServices;

namespace Lormemex.Cogs.Interop
{
    public static class Bridge
    {
        /// <summary>
        /// Internal so that ComponentFunctions binds to the same library. The loader resolves the
        /// library on the first call to any import, not when the type loads, so a missing DLL or
        /// entry point surfaces as an exception at that first call.
        /// </summary>
        internal const string cogsLibrary = "Cogs.Core.x64.Release.dll";

        [DllImport(cogsLibrary, EntryPoint = "getNoInternalIdValue", CallingConvention = CallingConvention.Cdecl)]
        public static extern UIntPtr GetNoInternalIdValue();

        /// <summary>
        /// The 64-bit mask reaches native code unchanged, so each bit position is one flag in a
        /// value of up to 64 bits.
        /// </summary>
        [DllImport(cogsLibrary, EntryPoint = "registerDynamicType", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void RegisterDynamicType(IntPtr context, string name, UInt64 messageMask);

        /// <summary>
        /// The marshaler builds a native thunk for any instance passed to RegisterMessageCallback;
        /// if the delegate is collected afterwards, native code calling the pointer will crash.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void MessageCallback(int message, IntPtr data);

        /// <summary>
        /// Binds the same native symbol as RegisterMessageCallbackPtr, taking a managed delegate
        /// instead of a raw pointer.
        /// </summary>
        [DllImport(cogsLibrary, EntryPoint = "registerMessageCallback", CallingConvention = CallingConvention.Cdecl)]
        public static extern void RegisterMessageCallback(IntPtr context, UIntPtr entityId, UInt16 componentId, MessageCallback callback);

        /// <summary>
        /// Same native entry as RegisterMessageCallback, but takes an already-built function
        /// pointer, for example one from Marshal.GetFunctionPointerForDelegate or
        /// GetExtensionSymbol, so nothing is converted here.
        /// </summary>
        [DllImport(cogsLibrary, EntryPoint = "registerMessageCallback", CallingConvention = CallingConvention.Cdecl)]
        public static extern void RegisterMessageCallbackPtr(IntPtr context, UIntPtr entityId, UInt16 componentId, IntPtr callback);

        [DllImport(cogsLibrary, EntryPoint = "getMessageId", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetMessageId(IntPtr context, string name);

        [DllImport(cogsLibrary, EntryPoint = "initializeStatic", CallingConvention = CallingConvention.Cdecl)]
        public static extern void InitializeStatic();

        /// <summary>
        /// No CharSet is given, so the strings use the default ANSI marshaling and arrive as an
        /// array of char pointers; a C array carries no length, so count must match the number of
        /// entries the native side may read.
        /// </summary>
        [DllImport(cogsLibrary, EntryPoint = "initializeContext", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr InitializeContext(IntPtr handle, int x, int y,
            string[] variables, int count);

        /// <summary>
        /// The rect array is marked [In] only, so it is treated as input, while scale is passed by
        /// reference and native code receives its address.
        /// </summary>
        [DllImport(cogsLibrary, EntryPoint = "initializeWindow", CallingConvention = CallingConvention.Cdecl)]
        public static extern void InitializeWindow(IntPtr context, IntPtr handle, [In] int[] rect, ref Math.Vector2 scale);

        /// <summary>
        /// Takes the same rect and scale shapes as InitializeWindow, but without a handle, so it
        /// acts on the window already tied to the context.
        /// </summary>
        [DllImport(cogsLibrary, EntryPoint = "updateWindow", CallingConvention = CallingConvention.Cdecl)]
        public static extern void UpdateWindow(IntPtr context, [In] int[] rect, ref Math.Vector2 scale);

        /// <summary>
        /// After this call the context pointer must not be passed to any other import in this
        /// class.
        /// </summary>
        [DllImport(cogsLibrary, EntryPoint = "destroyContext", CallingConvention = CallingConvention.Cdecl)]
        public static extern void DestroyContext(IntPtr context);

        [DllImport(cogsLibrary, EntryPoint = "getSharedSurface", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetSharedSurface(IntPtr context);

        /// <summary>
        /// The returned UIntPtr is the id that DestroyEntity, AddChildEntity, AddComponent and the
        /// other entity calls expect.
        /// </summary>
        [DllImport(cogsLibrary, EntryPoint = "createEntity", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UIntPtr CreateEntity(IntPtr context, string entityType);

        [DllImport(cogsLibrary, EntryPoint = "destroyEntity", CallingConvention = CallingConvention.Cdecl)]
        public static extern void DestroyEntity(IntPtr context, UIntPtr entityId);

        [DllImport(cogsLibrary, EntryPoint = "addChildEntity", CallingConvention = CallingConvention.Cdecl)]
        public static extern void AddChildEntity(IntPtr context, UIntPtr parentId, UIntPtr childId);

        [DllImport(cogsLibrary, EntryPoint = "removeChildEntity", CallingConvention = CallingConvention.Cdecl)]
        public static extern void RemoveChildEntity(IntPtr context, UIntPtr parentId, UIntPtr childId);

        [DllImport(cogsLibrary, EntryPoint = "addComponent", CallingConvention = CallingConvention.Cdecl)]
        public static extern void AddComponent(IntPtr context, UIntPtr parentId, UInt16 componentId);

        [DllImport(cogsLibrary, EntryPoint = "removeComponent", CallingConvention = CallingConvention.Cdecl)]
        public static extern void RemoveComponent(IntPtr context, UIntPtr parentId, UInt16 componentId);

        /// <summary>
        /// Looks an entity up by name and returns its id in the same UIntPtr form that CreateEntity
        /// produces.
        /// </summary>
        [DllImport(cogsLibrary, EntryPoint = "getEntityId", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern UIntPtr GetEntityId(IntPtr context, string entityName);


        /// <summary>
        /// Returned as a raw pointer, so the marshaler neither converts nor frees it; interpreting
        /// it and owning it are left to the caller.
        /// </summary>
        [DllImport(cogsLibrary, EntryPoint = "getEntityTemplate", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetEntityTemplate(IntPtr context, UIntPtr entityId);

        [DllImport(cogsLibrary, EntryPoint = "setEntityName", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetEntityName(IntPtr context, UIntPtr entityId, string entityName);

        /// <summary>
        /// The caller supplies the ids buffer and its capacity in idCount; the int result is what
        /// native code reports back.
        /// </summary>
        [DllImport(cogsLibrary, EntryPoint = "getChildren", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetChildren(IntPtr context, UIntPtr entityId, [In] UIntPtr[] ids, int idCount);

        /// <summary>
        /// Unlike GetChildren, no capacity is passed alongside the ids buffer.
        /// </summary>
        [DllImport(cogsLibrary, EntryPoint = "getComponents", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetComponents(IntPtr context, UIntPtr entityId, [In] UInt16[] ids);

        /// <summary>
        /// Message and source arrive as raw pointers, so the handler has to convert them itself,
        /// for example with Marshal.PtrToStringAnsi, and must not keep them past the call.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void LoggerCallback(IntPtr message, IntPtr source, int category);

        /// <summary>
        /// Same as LoggerCallback, with the file as a raw pointer and the line number added ahead
        /// of the message.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void FileLineLoggerCallback(IntPtr file, int line, IntPtr message, IntPtr source, int category);

        /// <summary>
        /// Global rather than per context, since no context is passed; the delegate must stay
        /// referenced for as long as native code may log.
        /// </summary>
        [DllImport(cogsLibrary, EntryPoint = "setLoggerCallback", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetLoggerCallback(LoggerCallback cb);

        [DllImport(cogsLibrary, EntryPoint = "setFileLineLoggerCallback", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetFileLineLoggerCallback(FileLineLoggerCallback cb);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void NeedsUpdateCallback(IntPtr context);

        /// <summary>
        /// The data pointer is handed to native code as is.
        /// </summary>
        [DllImport(cogsLibrary, EntryPoint = "setUpdateCallback", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetUpdateCallback(IntPtr context, NeedsUpdateCallback cb, IntPtr data);

        /// <summary>
        /// Unlike the logger delegates, the key is converted to a managed string by the marshaler
        /// for the duration of the call, while value stays a raw pointer whose length in bytes is
        /// given by size.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void ReadbackCallback(IntPtr context, [MarshalAs(UnmanagedType.LPStr)] string key, IntPtr value, int size);

        /// <summary>
        /// The delegate passed here must be kept alive for as long as the context may invoke it.
        /// </summary>
        [DllImport(cogsLibrary, EntryPoint = "setReadbackCallback", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetReadbackCallback(IntPtr context, ReadbackCallback callback);

        /// <summary>
        /// The one-byte return marshaling matches a native bool; with the default four-byte BOOL,
        /// the upper bytes would be read as well.
        /// </summary>
        [DllImport(cogsLibrary, EntryPoint = "loadExtensionModule", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool LoadExtensionModule(string name);

        [DllImport(cogsLibrary, EntryPoint = "checkExtension", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool CheckExtension(string key);

        /// <summary>
        /// Returns a raw function or data pointer from a loaded extension, which can be fed to
        /// RegisterMessageCallbackPtr or turned into a delegate with
        /// Marshal.GetDelegateForFunctionPointer.
        /// </summary>
        [DllImport(cogsLibrary, EntryPoint = "getExtensionSymbol", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetExtensionSymbol(string extension, string symbol);

        /// <summary>
        /// Returned as IntPtr so the marshaler does not try to free native memory; the caller reads
        /// the text and must not release it through the marshaler.
        /// </summary>
        [DllImport(cogsLibrary, EntryPoint = "getLicenseText", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetLicenseText(IntPtr context);

        /// <summary>
        /// Same raw-pointer return as GetLicenseText; the name has to be read from it by the
        /// caller.
        /// </summary>
        [DllImport(cogsLibrary, EntryPoint = "getEntityName", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetEntityName(IntPtr context, UIntPtr entityId);

        [DllImport(cogsLibrary, EntryPoint = "getEntityParent", CallingConvention = CallingConvention.Cdecl)]
        public static extern UIntPtr GetEntityParent(IntPtr context, UIntPtr entityId);

        /// <summary>
        /// The typed setters that follow differ only in the native entry and the value type; names
        /// and string values go out as ANSI.
        /// </summary>
        [DllImport(cogsLibrary, EntryPoint = "setVariable", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetVariable(IntPtr context, string name, string value);

        [DllImport(cogsLibrary, EntryPoint = "setBoolVariable", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetBoolVariable(IntPtr context, string name, bool value);

        [DllImport(cogsLibrary, EntryPoint = "setIntVariable", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetIntVariable(IntPtr context, string name, int value);

        [DllImport(cogsLibrary, EntryPoint = "setFloatVariable", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetFloatVariable(IntPtr context, string name, float value);

        [DllImport(cogsLibrary, EntryPoint = "setDoubleVariable", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetDoubleVariable(IntPtr context, string name, double value);

        /// <summary>
        /// The string getter returns a raw pointer, unlike the typed getters below that return
        /// their values directly.
        /// </summary>
        [DllImport(cogsLibrary, EntryPoint = "getVariable", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetVariable(IntPtr context, string name);

        [DllImport(cogsLibrary, EntryPoint = "getBoolVariable", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool GetBoolVariable(IntPtr context, string name);

        [DllImport(cogsLibrary, EntryPoint = "getIntVariable", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetIntVariable(IntPtr context, string name);

        [DllImport(cogsLibrary, EntryPoint = "getFloatVariable", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern float GetFloatVariable(IntPtr context, string name);

        [DllImport(cogsLibrary, EntryPoint = "getDoubleVariable", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern double GetDoubleVariable(IntPtr context, string name);

        /// <summary>
        /// Reports success as a one-byte bool, like the load and write calls that follow.
        /// </summary>
        [DllImport(cogsLibrary, EntryPoint = "loadPermutations", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool LoadPermutations(IntPtr context, string fileName);

        /// <summary>
        /// The flags integer is passed through untouched; its meaning is defined by native code.
        /// </summary>
        [DllImport(cogsLibrary, EntryPoint = "loadScene", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool LoadScene(IntPtr context, string fileName, int flags);

        [DllImport(cogsLibrary, EntryPoint = "loadAsset", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool LoadAsset(IntPtr context, string fileName, UIntPtr id, int flags);

        /// <summary>
        /// Takes the asset text itself instead of a file name, with the same id and flags as
        /// LoadAsset.
        /// </summary>
        [DllImport(cogsLibrary, EntryPoint = "loadAssetFromString", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool LoadAssetFromString(IntPtr context, string contents, UIntPtr id, int flags);

        [DllImport(cogsLibrary, EntryPoint = "writeAsset", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool WriteAsset(IntPtr context, string fileName, UIntPtr id, int flags);

        [DllImport(cogsLibrary, EntryPoint = "writeModel", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool WriteModel(IntPtr context, string fileName, UIntPtr id);

        [DllImport(cogsLibrary, EntryPoint = "clearContext", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ClearContext(IntPtr context);

        [DllImport(cogsLibrary, EntryPoint = "setupContext", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetupContext(IntPtr context);

        /// <summary>
        /// Registers a named mapping; GetInputAxis reads axes by the name registered through
        /// AddInputAxisMapping.
        /// </summary>
        [DllImport(cogsLibrary, EntryPoint = "addInputActionMapping", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void AddInputActionMapping(IntPtr context, string name, string device, string action);


        [DllImport(cogsLibrary, EntryPoint = "getInputAction", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        [Obsolete("GetInputAction is deprecated, It is safe to use for now but it will be removed soon.")]
        public static extern bool GetInputAction(IntPtr context, string name); // Deprecated

        [DllImport(cogsLibrary, EntryPoint = "addInputAxisMapping", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void AddInputAxisMapping(IntPtr context, string name, string device, string axis, float scale);

        [DllImport(cogsLibrary, EntryPoint = "getInputAxis", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern float GetInputAxis(IntPtr context, string name);


        /// <summary>
        /// The pointer calls share one shape: the target entity, the pointer type and id, a
        /// position in integer coordinates and a timestamp in milliseconds as a double.
        /// </summary>
        [DllImport(cogsLibrary, EntryPoint = "inputTriggerPointerPress", CallingConvention = CallingConvention.Cdecl)]
        public static extern float InputTriggerPointerPress(IntPtr context, UIntPtr entityId, uint pointerType,
            UIntPtr pointerId, uint button, int x, int y, double timestamp_ms);

        [DllImport(cogsLibrary, EntryPoint = "inputTriggerPointerRelease", CallingConvention = CallingConvention.Cdecl)]
        public static extern float InputTriggerPointerRelease(IntPtr context, UIntPtr entityId, uint pointerType,
         UIntPtr pointerId, uint button, int x, int y, double timestamp_ms);

        [DllImport(cogsLibrary, EntryPoint = "inputTriggerPointerMove", CallingConvention = CallingConvention.Cdecl)]
        public static extern float InputTriggerPointerMove(IntPtr context, UIntPtr entityId, uint pointerType,
         UIntPtr pointerId, int x, int y, double timestamp_ms);
        

        /// <summary>
        /// Wheel input carries only a signed delta, with no pointer id or position.
        /// </summary>
        [DllImport(cogsLibrary, EntryPoint = "inputTriggerMouseWheel", CallingConvention = CallingConvention.Cdecl)]
        public static extern float InputTriggerMouseWheel(IntPtr context, UIntPtr entityId, int deltaValue, double timestamp_ms);



        [DllImport(cogsLibrary, EntryPoint = "inputTriggerKeyDown", CallingConvention = CallingConvention.Cdecl)]
        public static extern float InputTriggerKeyDown(IntPtr context, UIntPtr entityId, uint key, double timestamp_ms);


        [DllImport(cogsLibrary, EntryPoint = "inputTriggerKeyUp", CallingConvention = CallingConvention.Cdecl)]
        public static extern float InputTriggerKeyUp(IntPtr context, UIntPtr entityId, uint key, double timestamp_ms);


        /// <summary>
        /// The character goes out as an ANSI string rather than as a key code, so text input can
        /// carry more than one byte.
        /// </summary>
        [DllImport(cogsLibrary, EntryPoint = "inputTriggerKeyChar", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern float InputTriggerKeyChar(IntPtr context, UIntPtr entityId, string ch, double timestamp_ms);
    }
}
