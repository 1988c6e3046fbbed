namespace CastomLauncher.Properties
{
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.0.0.0")]
	internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
	{
		private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

		public static Settings Default
		{
			get
			{
				return defaultInstance;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("100, 100, 1280, 720")]
		public global::System.Drawing.Rectangle Bounds
		{
			get
			{
				return ((global::System.Drawing.Rectangle)(this["Bounds"]));
			}
			set
			{
				this["Bounds"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("Normal")]
		public global::System.Windows.WindowState WindowState
		{
			get
			{
				return ((global::System.Windows.WindowState)(this["WindowState"]));
			}
			set
			{
				this["WindowState"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("Default")]
		public string Skin
		{
			get
			{
				return ((string)(this["Skin"]));
			}
			set
			{
				this["Skin"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool IsAnimation
		{
			get
			{
				return ((bool)(this["IsAnimation"]));
			}
			set
			{
				this["IsAnimation"] = value;
			}
		}
	}
}
