using LtmVew.Properties;
using System.Drawing;
using System.Windows.Forms;


namespace LtmVew.Properties
{
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  internal class Resources {
    private static global::System.Resources.ResourceManager resourceMan;
    private static global::System.Globalization.CultureInfo resourceCulture;
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal Resources() {
    }

    /// <summary>
    ///   Returns the cached ResourceManager instance used by this class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager {
      get {
        if(object.ReferenceEquals(resourceMan, null)) {
          global::System.Resources.ResourceManager temp=new global::System.Resources.ResourceManager("LtmVew.Properties.Resources", typeof(Resources).Assembly);
          resourceMan=temp;
        }
        return resourceMan;
      }
    }
    
    /// <summary>
    ///   Overrides the current thread's CurrentUICulture property for all
    ///   resource lookups using this strongly typed resource class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture {
      get {
        return resourceCulture;
      }
      set {
        resourceCulture=value;
      }
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static Bitmap BB0 {
      get {
        object obj = ResourceManager.GetObject("BB0", resourceCulture);
        return ((Bitmap)(obj));
      }
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static Bitmap BB1 {
      get {
        object obj = ResourceManager.GetObject("BB1", resourceCulture);
        return ((Bitmap)(obj));
      }
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static Bitmap BB2 {
      get {
        object obj = ResourceManager.GetObject("BB2", resourceCulture);
        return ((Bitmap)(obj));
      }
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static Bitmap C80 {
      get {
        object obj = ResourceManager.GetObject("C80", resourceCulture);
        return ((Bitmap)(obj));
      }
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static Bitmap C81 {
      get {
        object obj = ResourceManager.GetObject("C81", resourceCulture);
        return ((Bitmap)(obj));
      }
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static Bitmap C82 {
      get {
        object obj = ResourceManager.GetObject("C82", resourceCulture);
        return ((Bitmap)(obj));
      }
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static Bitmap CC0 {
      get {
        object obj = ResourceManager.GetObject("CC0", resourceCulture);
        return ((Bitmap)(obj));
      }
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static Bitmap CC1 {
      get {
        object obj = ResourceManager.GetObject("CC1", resourceCulture);
        return ((Bitmap)(obj));
      }
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static Bitmap CC2 {
      get {
        object obj = ResourceManager.GetObject("CC2", resourceCulture);
        return ((Bitmap)(obj));
      }
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static Bitmap CU0 {
      get {
        object obj = ResourceManager.GetObject("CU0", resourceCulture);
        return ((Bitmap)(obj));
      }
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static Bitmap CU1 {
      get {
        object obj = ResourceManager.GetObject("CU1", resourceCulture);
        return ((Bitmap)(obj));
      }
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static Bitmap CU2 {
      get {
        object obj = ResourceManager.GetObject("CU2", resourceCulture);
        return ((Bitmap)(obj));
      }
    }
    
    internal static string hol =>ResourceManager.GetString("hol", resourceCulture);
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static Bitmap L00 {
      get {
        object obj = ResourceManager.GetObject("L00", resourceCulture);
        return ((Bitmap)(obj));
      }
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static Bitmap L01 {
      get {
        object obj = ResourceManager.GetObject("L01", resourceCulture);
        return ((Bitmap)(obj));
      }
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static Bitmap L02 {
      get {
        object obj = ResourceManager.GetObject("L02", resourceCulture);
        return ((Bitmap)(obj));
      }
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static Bitmap L10 {
      get {
        object obj = ResourceManager.GetObject("L10", resourceCulture);
        return ((Bitmap)(obj));
      }
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static Bitmap L11 {
      get {
        object obj = ResourceManager.GetObject("L11", resourceCulture);
        return ((Bitmap)(obj));
      }
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static Bitmap L12 {
      get {
        object obj = ResourceManager.GetObject("L12", resourceCulture);
        return ((Bitmap)(obj));
      }
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static Bitmap LRB0 {
      get {
        object obj = ResourceManager.GetObject("LRB0", resourceCulture);
        return ((Bitmap)(obj));
      }
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static Bitmap LRB1 {
      get {
        object obj = ResourceManager.GetObject("LRB1", resourceCulture);
        return ((Bitmap)(obj));
      }
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static Bitmap LRB2 {
      get {
        object obj = ResourceManager.GetObject("LRB2", resourceCulture);
        return ((Bitmap)(obj));
      }
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static Bitmap LRU0 {
      get {
        object obj = ResourceManager.GetObject("LRU0", resourceCulture);
        return ((Bitmap)(obj));
      }
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static Bitmap LRU1 {
      get {
        object obj = ResourceManager.GetObject("LRU1", resourceCulture);
        return ((Bitmap)(obj));
      }
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static Bitmap LRU2 {
      get {
        object obj = ResourceManager.GetObject("LRU2", resourceCulture);
        return ((Bitmap)(obj));
      }
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
    /// </summary>
    internal static Icon LtmVew {
      get {
        object obj = ResourceManager.GetObject("LtmVew", resourceCulture);
        return ((Icon)(obj));
      }
    }
    
    internal static string mazaltov =>ResourceManager.GetString("mazaltov", resourceCulture);
    
    internal static string neshama =>ResourceManager.GetString("neshama", resourceCulture);
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static Bitmap R0 {
      get {
        object obj = ResourceManager.GetObject("R0", resourceCulture);
        return ((Bitmap)(obj));
      }
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static Bitmap R1 {
      get {
        object obj = ResourceManager.GetObject("R1", resourceCulture);
        return ((Bitmap)(obj));
      }
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static Bitmap R2 {
      get {
        object obj = ResourceManager.GetObject("R2", resourceCulture);
        return ((Bitmap)(obj));
      }
    }
    
    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    internal static Bitmap rka {
      get {
        object obj = ResourceManager.GetObject("rka", resourceCulture);
        return ((Bitmap)(obj));
      }
    }
    
    internal static string shab =>ResourceManager.GetString("shab", resourceCulture);
    
    internal static string shiur =>ResourceManager.GetString("shiur", resourceCulture);
    
    internal static string torah =>ResourceManager.GetString("torah", resourceCulture);
    }
}
