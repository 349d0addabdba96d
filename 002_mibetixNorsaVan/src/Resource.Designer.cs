#pragma warning disable 1591

namespace mibetix.NorsaVan {
    
    
    public partial class Resource : _Microsoft.Android.Resource.Designer.ResourceConstant {
    }
}
#pragma warning restore 1591
