using UnityEngine.UI;

/// <summary>
/// An Image drawn as a circle (the round head pictures). Drawing is the engine's, so it holds nothing
/// of its own.
/// </summary>
public class CircleImage : Image
{
}
