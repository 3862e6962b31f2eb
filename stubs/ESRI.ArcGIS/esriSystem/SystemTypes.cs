// Stand-in for ArcObjects (ESRI.ArcGIS.esriSystem): UID, name objects and the cancel tracker / step progressor
// interfaces the host hands to a GP tool.
namespace ESRI.ArcGIS.esriSystem
{
    /// <summary>A class identifier: a GUID string "{...}" or a ProgID.</summary>
    public interface UID
    {
        object Value { get; set; }
    }

    public class UIDClass : UID
    {
        public object Value { get; set; }
    }

    /// <summary>A light-weight name of an object; Open() returns the object itself.</summary>
    public interface IName
    {
        object Open();
    }

    public interface ITrackCancel
    {
        bool Continue();
    }

    public interface IStepProgressor
    {
        string Message { set; }
        void Hide();
    }
}
