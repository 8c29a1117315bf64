/*
 * A CarController subtype with nothing added or overridden.
 */
namespace UnityStandardAssets.Vehicles.Car
{
    public class CarControllerM : CarController
    {
    }
}
