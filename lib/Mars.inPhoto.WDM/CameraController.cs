using System.Collections.Generic;
using System.Linq;
using Mars.Common.Interfaces;
using Stubs;

namespace Mars.inPhoto.WDM
{
    public class CameraController
    {
        /// <summary>
        /// The cameras plugged in now; read anew on each get.
        /// </summary>
        public List<ICameraInfo> CameraList
        {
            get { return VideoDevice.Names().Select(name => (ICameraInfo) new CameraInfo(name)).ToList(); }
        }

        /// <summary>
        /// Null when no camera of that name is plugged in.
        /// </summary>
        public ICameraInfo FindCameraByName(string name)
        {
            return CameraList.FirstOrDefault(info => info.DisplayName == name);
        }
    }
}
