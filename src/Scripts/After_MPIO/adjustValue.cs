// Tuning factors of the machines' movement (movingPlayer, autoCruise, attitudeControl).
public class adjustValue
{
	public static float _adj_acceleration = 1.0f;//Forward force = acceleration * mass * this
	public static float _adj_bstForce = 1.0f;//Boost force factor
	public static float _adj_cornering = 1.0f;//Turning torque factor
	public static float _adj_sideBstForce = 0.5f;//Side boost impulse factor (the mod sets 0.33)
	public static float _adj_sideSlide = 3000f;//Grip against sideslip (the mod uses ModEngine._modSideslide)
	public static float _adf_brake = 1.0f;//Brake force factor
}
