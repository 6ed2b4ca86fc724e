/// <summary>
/// Database service; CQWin takes it by injection and calls nothing on it.
/// </summary>
public class SQLHandler
{
}
