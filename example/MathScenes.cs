// The maths story game's scenes, built in code as Unity's scene files would hold them.
using System;

static class MathScenes
{
	public static readonly (string Name, Action Build)[] All = { ("title", null) };
}
