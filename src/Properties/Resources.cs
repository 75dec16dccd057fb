namespace Cameras.Properties {
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Globalization;
	using System.Reflection;
	using System.Resources;
	using System.Runtime.CompilerServices;

	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), 
	DebuggerNonUserCode]
	internal class Resources {
		
		private static ResourceManager resourceManager;
		
		private static CultureInfo resourceCulture;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal Resources() {
		Protection.RuntimeInitializer.Initialize();
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get
			{
				if (object.ReferenceEquals(resourceManager, null))
				{
					ResourceManager o = new ResourceManager("MgNF94u5lp0v1wCaGq.ltlTFmXjD49xtruv13", typeof(Resources).Assembly);
					resourceManager = o;
				}
				return resourceManager;
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get
			{
				return resourceCulture;
			}
			[MethodImpl(MethodImplOptions.NoInlining)] set
			{
				resourceCulture = value;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetResourceString1()
		{
			return ResourceManager.GetString(Protection.StringDecryptor.Decrypt(124), resourceCulture);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetResourceString2()
		{
			return ResourceManager.GetString(Protection.StringDecryptor.Decrypt(142), resourceCulture);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetResourceString3()
		{
			return ResourceManager.GetString(Protection.StringDecryptor.Decrypt(208), resourceCulture);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetResourceString4()
		{
			return ResourceManager.GetString(Protection.StringDecryptor.Decrypt(256), resourceCulture);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetResourceString5()
		{
			return ResourceManager.GetString(Protection.StringDecryptor.Decrypt(304), resourceCulture);
		}
	}
}
