/*
 * Building state flags; NORMAL is zero, meaning neither flag is set.
 */
using System;

[Flags]
public enum BuildingState
{
	NORMAL = 0,
	Idle = 1,
	Building = 2
}
