//Clock of the designer's timeline
public class sceneManager
{
	public static float _gameTime = 0f;//Time the timeline shows (seconds)
}
