/*
 * Formats map values into display strings with inline bracket markup; for example, FormatCoord(3,
 * 7) gives "[u]X:3 Y:7[/u]".
 */
using UnityEngine;

/// <summary>
/// 地图坐标操作工具
/// </summary>
public class CoordUtils
{
	
	public static string FormatFogPoint(int currentPoint, int nextPoint)
	{

		return string.Format("[47FDFF] {0} [FF0000]- {1}", currentPoint, nextPoint);
	}
	
	public static string FormatBookMark(int kid, int x, int y)
	{
		return string.Format("K:{0} X:{1} Y:{2}", kid, x, y);
	}
	
	public static string FormatCoord(int x, int y)
	{
		return string.Format("[u]X:{0} Y:{1}[/u]", x, y);
	}
}
