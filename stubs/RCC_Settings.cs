// Small replacement for the car controller plug-in's settings asset: the two steering flags only.
public class RCC_Settings
{
    public static readonly RCC_Settings instance = new RCC_Settings();
    public bool useSteeringWheelForSteering;
    public bool useAccelerometerForSteering;
}
