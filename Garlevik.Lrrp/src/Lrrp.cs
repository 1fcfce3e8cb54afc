using Garlevik.Lrrp.Controller;

namespace Garlevik.Lrrp
{
    /// <summary>
    /// Entry point of the library: one location controller and its UDP socket per process.
    /// </summary>
    public class Lrrp : ILrrp
    {
        private static Lrrp _instance;
        private LocationController _locationController;

        /// <summary>
        /// Gets the single instance, created on first access.
        /// </summary>
        public static Lrrp Instance => _instance ?? (_instance = new Lrrp());

        private Lrrp()
        {
            _locationController = new LocationController();
        }

        public LocationController LocationController
        {
            get { return _locationController; }
        }

        public int LocalPort
        {
            get { return _locationController.LocalPort; }
        }

        public void Disconnect()
        {
            _locationController.Close();
        }
    }
}
