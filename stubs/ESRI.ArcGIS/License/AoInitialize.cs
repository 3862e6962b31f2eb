// Stand-in for ArcObjects (ESRI.ArcGIS.esriSystem, licence initialisation).
// The host holds the product licence; this stand-in always answers Basic and offers no way to raise it.
namespace ESRI.ArcGIS.esriSystem
{
    public enum esriLicenseProductCode
    {
        esriLicenseProductCodeBasic = 40
    }

    public enum esriProductCode
    {
        esriProductCodeArcView
    }

    public interface IAoInitialize
    {
        esriLicenseProductCode InitializedProduct();
    }

    public class AoInitializeClass : IAoInitialize
    {
        public esriLicenseProductCode InitializedProduct()
        {
            return esriLicenseProductCode.esriLicenseProductCodeBasic;
        }
    }
}
