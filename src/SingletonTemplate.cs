/// <summary>
/// Plain singleton base: the one instance is made on first use of Instance.
/// </summary>
public class SingletonTemplate<T> : SingletonTemplate3<T> where T : class, new()
{
}
