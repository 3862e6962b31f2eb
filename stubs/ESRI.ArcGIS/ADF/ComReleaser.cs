// Stand-in for ArcObjects (ESRI.ArcGIS.ADF.ComReleaser): releases the objects it manages when disposed.
// Here that means disposing those that hold resources (cursors); anything else, and null, is simply let go.
using System;
using System.Collections.Generic;

namespace ESRI.ArcGIS.ADF
{
    public class ComReleaser : IDisposable
    {
        private readonly List<object> _objects = new List<object>();

        public void ManageLifetime(object o)
        {
            _objects.Add(o);
        }

        public void Dispose()
        {
            for (int i = _objects.Count - 1; i >= 0; i--)
            {
                (_objects[i] as IDisposable)?.Dispose();
            }
            _objects.Clear();
        }
    }
}
