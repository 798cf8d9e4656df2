/*
 * Declares choice sets for an ad's size, orientation, screen position, mockup style, and a user's
 * gender and birth month.
 */
using UnityEngine;

public enum AdSize {
	BANNER,
	IAB_MRECT,
	IAB_BANNER,
	IAB_LEADERBOARD,
	SMART_BANNER,
}

public enum AdOrientation {
	HORIZONTAL,
	VERTICAL,
}

public enum AdVerticalPosition {
	CENTER_VERTICAL,
	TOP,
	BOTTOM,
}

public enum AdHorizontalPosition {
	CENTER_HORIZONTAL,
	LEFT,
	RIGHT,
}

public enum AdMockupStyle {
	DARK,
	LIGHT,
}

public enum AdGender {
	UNKNOWN,
	MALE,
	FEMALE,
}

/// <summary>
/// With no values assigned, JANUARY is 0 and DECEMBER is 11.
/// </summary>
public enum AdMonth {
	JANUARY,
	FEBRUARY,
	MARCH,
	APRIL,
	MAY,
	JUNE,
	JULY,
	AUGUST,
	SEPTEMBER,
	OCTOBER,
	NOVEMBER,
	DECEMBER,
}
