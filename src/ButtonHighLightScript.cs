/// <summary>
/// The highlight loop a results button gets once enabled: the same loop as LevelSkullHighLightScript,
/// under the name the results panels look for.
/// </summary>
public class ButtonHighLightScript : LevelSkullHighLightScript
{
}
