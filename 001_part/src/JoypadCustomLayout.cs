/// <summary>
/// An empty class with no fields or methods, so it holds no data and does no work.
/// </summary>
public class JoypadCustomLayout {

}
