namespace Tea.Localization {
    using System;
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Tea {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Tea() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Tea.Localization.Tea", typeof(Tea).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Add Tea ähnelt.
        /// </summary>
        public static string AddTea {
            get {
                return ResourceManager.GetString("AddTea", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Timer Finished ähnelt.
        /// </summary>
        public static string AlarmText {
            get {
                return ResourceManager.GetString("AlarmText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tea Ceremony ähnelt.
        /// </summary>
        public static string ApplicationTitle {
            get {
                return ResourceManager.GetString("ApplicationTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die  Tea now ähnelt.
        /// </summary>
        public static string BrewNow {
            get {
                return ResourceManager.GetString("BrewNow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die CANCEL ähnelt.
        /// </summary>
        public static string ButtonText_CANCEL {
            get {
                return ResourceManager.GetString("ButtonText_CANCEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DONE ähnelt.
        /// </summary>
        public static string ButtonText_DONE {
            get {
                return ResourceManager.GetString("ButtonText_DONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die °C ähnelt.
        /// </summary>
        public static string Celsius {
            get {
                return ResourceManager.GetString("Celsius", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die cm³ ähnelt.
        /// </summary>
        public static string cubiccentimeters {
            get {
                return ResourceManager.GetString("cubiccentimeters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die cups ähnelt.
        /// </summary>
        public static string cups {
            get {
                return ResourceManager.GetString("cups", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DELETE TEA? ähnelt.
        /// </summary>
        public static string Details_DeleteTea {
            get {
                return ResourceManager.GetString("Details_DeleteTea", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die edit ähnelt.
        /// </summary>
        public static string Details_Edit {
            get {
                return ResourceManager.GetString("Details_Edit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die image ähnelt.
        /// </summary>
        public static string Details_Image {
            get {
                return ResourceManager.GetString("Details_Image", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die info ähnelt.
        /// </summary>
        public static string Details_Info {
            get {
                return ResourceManager.GetString("Details_Info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die prepare ähnelt.
        /// </summary>
        public static string Details_Prepare {
            get {
                return ResourceManager.GetString("Details_Prepare", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die prepare now ähnelt.
        /// </summary>
        public static string Details_PrepareNow {
            get {
                return ResourceManager.GetString("Details_PrepareNow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die rate ähnelt.
        /// </summary>
        public static string Details_Rate {
            get {
                return ResourceManager.GetString("Details_Rate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die REMOVE IMAGE? ähnelt.
        /// </summary>
        public static string Details_RemoveImage {
            get {
                return ResourceManager.GetString("Details_RemoveImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Brand (optional) ähnelt.
        /// </summary>
        public static string Editor_Brand {
            get {
                return ResourceManager.GetString("Editor_Brand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Brew Duration ähnelt.
        /// </summary>
        public static string Editor_BrewingDuration {
            get {
                return ResourceManager.GetString("Editor_BrewingDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Brewing Temp. ähnelt.
        /// </summary>
        public static string Editor_BrewingTemperature {
            get {
                return ResourceManager.GetString("Editor_BrewingTemperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name ähnelt.
        /// </summary>
        public static string Editor_Name {
            get {
                return ResourceManager.GetString("Editor_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tea Amount ähnelt.
        /// </summary>
        public static string Editor_TeaAmount {
            get {
                return ResourceManager.GetString("Editor_TeaAmount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tea Type ähnelt.
        /// </summary>
        public static string Editor_TeaType {
            get {
                return ResourceManager.GetString("Editor_TeaType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unit ähnelt.
        /// </summary>
        public static string Editor_Unit {
            get {
                return ResourceManager.GetString("Editor_Unit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Water Amount ähnelt.
        /// </summary>
        public static string Editor_WaterAmount {
            get {
                return ResourceManager.GetString("Editor_WaterAmount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Enjoy your tea! ähnelt.
        /// </summary>
        public static string EnjoyTea {
            get {
                return ResourceManager.GetString("EnjoyTea", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die °F ähnelt.
        /// </summary>
        public static string Fahrenheit {
            get {
                return ResourceManager.GetString("Fahrenheit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die g ähnelt.
        /// </summary>
        public static string grams {
            get {
                return ResourceManager.GetString("grams", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die °K ähnelt.
        /// </summary>
        public static string Kelvin {
            get {
                return ResourceManager.GetString("Kelvin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die liters ähnelt.
        /// </summary>
        public static string liters {
            get {
                return ResourceManager.GetString("liters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ? ähnelt.
        /// </summary>
        public static string MarkGold {
            get {
                return ResourceManager.GetString("MarkGold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ? ähnelt.
        /// </summary>
        public static string MarkSilver {
            get {
                return ResourceManager.GetString("MarkSilver", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please insert Tea name. ähnelt.
        /// </summary>
        public static string Message_NameEmpty {
            get {
                return ResourceManager.GetString("Message_NameEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ml ähnelt.
        /// </summary>
        public static string milliliters {
            get {
                return ResourceManager.GetString("milliliters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die min ähnelt.
        /// </summary>
        public static string minutes {
            get {
                return ResourceManager.GetString("minutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die m ähnelt.
        /// </summary>
        public static string Minutes_Short {
            get {
                return ResourceManager.GetString("Minutes_Short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die my teas ähnelt.
        /// </summary>
        public static string MyTeas {
            get {
                return ResourceManager.GetString("MyTeas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die oz ähnelt.
        /// </summary>
        public static string ounces {
            get {
                return ResourceManager.GetString("ounces", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die pause ähnelt.
        /// </summary>
        public static string Pause {
            get {
                return ResourceManager.GetString("Pause", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Reset ähnelt.
        /// </summary>
        public static string Reset {
            get {
                return ResourceManager.GetString("Reset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Save ähnelt.
        /// </summary>
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die sec ähnelt.
        /// </summary>
        public static string seconds {
            get {
                return ResourceManager.GetString("seconds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Set time ähnelt.
        /// </summary>
        public static string SetTime {
            get {
                return ResourceManager.GetString("SetTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Start ähnelt.
        /// </summary>
        public static string Start {
            get {
                return ResourceManager.GetString("Start", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die tablespoons ähnelt.
        /// </summary>
        public static string tablespoons {
            get {
                return ResourceManager.GetString("tablespoons", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die teabags ähnelt.
        /// </summary>
        public static string teabags {
            get {
                return ResourceManager.GetString("teabags", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die tea editor ähnelt.
        /// </summary>
        public static string TeaEditor_Apptitle {
            get {
                return ResourceManager.GetString("TeaEditor_Apptitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die edit your tea! ähnelt.
        /// </summary>
        public static string TeaEditor_TitleText_EditTea {
            get {
                return ResourceManager.GetString("TeaEditor_TitleText_EditTea", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die new tea ähnelt.
        /// </summary>
        public static string TeaEditor_TitleText_NewTea {
            get {
                return ResourceManager.GetString("TeaEditor_TitleText_NewTea", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die cup ähnelt.
        /// </summary>
        public static string teapot {
            get {
                return ResourceManager.GetString("teapot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die teaspoons ähnelt.
        /// </summary>
        public static string teaspoons {
            get {
                return ResourceManager.GetString("teaspoons", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Black ähnelt.
        /// </summary>
        public static string TeaType_Black {
            get {
                return ResourceManager.GetString("TeaType_Black", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fruit ähnelt.
        /// </summary>
        public static string TeaType_Fruit {
            get {
                return ResourceManager.GetString("TeaType_Fruit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Green ähnelt.
        /// </summary>
        public static string TeaType_Green {
            get {
                return ResourceManager.GetString("TeaType_Green", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Herbal ähnelt.
        /// </summary>
        public static string TeaType_Herbal {
            get {
                return ResourceManager.GetString("TeaType_Herbal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Honeybush ähnelt.
        /// </summary>
        public static string TeaType_Honeybush {
            get {
                return ResourceManager.GetString("TeaType_Honeybush", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Oolong ähnelt.
        /// </summary>
        public static string TeaType_Oolong {
            get {
                return ResourceManager.GetString("TeaType_Oolong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Other ähnelt.
        /// </summary>
        public static string TeaType_Other {
            get {
                return ResourceManager.GetString("TeaType_Other", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Puerh ähnelt.
        /// </summary>
        public static string TeaType_Puerh {
            get {
                return ResourceManager.GetString("TeaType_Puerh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rooibosh ähnelt.
        /// </summary>
        public static string TeaType_Rooibosh {
            get {
                return ResourceManager.GetString("TeaType_Rooibosh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die White ähnelt.
        /// </summary>
        public static string TeaType_White {
            get {
                return ResourceManager.GetString("TeaType_White", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Yellow ähnelt.
        /// </summary>
        public static string TeaType_Yellow {
            get {
                return ResourceManager.GetString("TeaType_Yellow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 45°C for 2m ähnelt.
        /// </summary>
        public static string TimerHeadline {
            get {
                return ResourceManager.GetString("TimerHeadline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Timer ähnelt.
        /// </summary>
        public static string TimerTitle {
            get {
                return ResourceManager.GetString("TimerTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Set a day! ähnelt.
        /// </summary>
        public static string TimeSpanPicker_Header {
            get {
                return ResourceManager.GetString("TimeSpanPicker_Header", resourceCulture);
            }
        }
    }
}
