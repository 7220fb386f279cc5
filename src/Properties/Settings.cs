/*
 * Holds this application's user-scoped settings, stored per user by ApplicationSettingsBase and
 * reached through the shared Default instance. Each typed property reads or writes a named entry
 * in the base class's string-keyed store and casts it to its type. Defaults in the attributes are
 * strings that are converted to the property type when no saved value exists. Main-window
 * location, size and state are also exposed through IMainFormSettings, whose explicit members
 * forward to the stored properties, so both paths read and write the same values. Setters change
 * values in memory; they are written to the user config only when Save is called.
 */
using Mars.inPhoto.Core.Interfaces;
namespace Mars.inPhoto.WDM.Gui.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase, IMainFormSettings {
        /// <summary>
        /// Explicit interface members forward to the Last* properties, so a form that knows only
        /// IMainFormSettings updates the same stored entries.
        /// </summary>
        System.Drawing.Point IMainFormSettings.MainFormLocation {
            get {
                return this.LastMainFormLocation;
            }
            set {
                this.LastMainFormLocation = value;
            }
        }

        System.Drawing.Size IMainFormSettings.MainFormSize {
            get {
                return this.LastMainFormSize;
            }
            set {
                this.LastMainFormSize = value;
            }
        }

        /// <summary>
        /// Inside this explicit member, this.MainFormWindowState names the public property, not
        /// this member, so the call forwards and does not recurse.
        /// </summary>
        System.Windows.Forms.FormWindowState IMainFormSettings.MainFormWindowState {
            get {
                return this.MainFormWindowState;
            }
            set {
                this.MainFormWindowState = value;
            }
        }
        
        /// <summary>
        /// Synchronized wraps the single shared instance so that property access from several
        /// threads is locked.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Under Mono, Reset sets back only the values that were already loaded, so they are
        /// loaded here: /reset in a fresh process then saves the defaults.
        /// </summary>
        public Settings() {
            // Reading any one entry through the indexer loads the stored property values; the
            // result is not used.
            object loaded = this["LastRotation"];
        }
        
        /// <summary>
        /// The getters cast the stored object straight to its type, so the string key must match a
        /// declared property name exactly.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastCameraName {
            get {
                return ((string)(this["LastCameraName"]));
            }
            set {
                this["LastCameraName"] = value;
            }
        }
        
        /// <summary>
        /// "0, 0" is converted by the Size type converter to a Size of width 0 and height 0; the
        /// Point properties below are converted the same way to the point (0, 0).
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Size LastFrameSize {
            get {
                return ((global::System.Drawing.Size)(this["LastFrameSize"]));
            }
            set {
                this["LastFrameSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LastBpp {
            get {
                return ((int)(this["LastBpp"]));
            }
            set {
                this["LastBpp"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point LastMainFormLocation {
            get {
                return ((global::System.Drawing.Point)(this["LastMainFormLocation"]));
            }
            set {
                this["LastMainFormLocation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Size LastMainFormSize {
            get {
                return ((global::System.Drawing.Size)(this["LastMainFormSize"]));
            }
            set {
                this["LastMainFormSize"] = value;
            }
        }
        
        /// <summary>
        /// The default "2000" is parsed to the int 2000 on first read when nothing has been saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000")]
        public int CameraCheckInterval {
            get {
                return ((int)(this["CameraCheckInterval"]));
            }
            set {
                this["CameraCheckInterval"] = value;
            }
        }
        
        /// <summary>
        /// "None" is parsed as the enum member of that name, so renaming that member would break
        /// the default.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("None")]
        public Mars.inPhoto.Core.Processors.Rotation LastRotation {
            get {
                return ((Mars.inPhoto.Core.Processors.Rotation)(this["LastRotation"]));
            }
            set {
                this["LastRotation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState MainFormWindowState {
            get {
                return ((global::System.Windows.Forms.FormWindowState)(this["MainFormWindowState"]));
            }
            set {
                this["MainFormWindowState"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to 1, which is the same as the minimum of the delay field in
        /// TimeLapseCaptureForm.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int TlcInterval {
            get {
                return ((int)(this["TlcInterval"]));
            }
            set {
                this["TlcInterval"] = value;
            }
        }
    }
}
