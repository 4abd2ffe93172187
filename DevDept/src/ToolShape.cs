/// <summary>
/// Names the tool tip shapes ball, bull, flat, drill and generic, with ball as the zero default.
/// </summary>
internal enum ToolShape
{
    ball = 0,
    bull = 1,
    flat = 2,
    drill = 3,
    generic = 4,
}
