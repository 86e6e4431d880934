using UnityEngine;

/// <summary>
/// Fuzzy membership functions over 0..1 and the fuzzy operators that ComboSystem builds its joystick
/// directions from.
/// </summary>
public static class LogicaDifusa {

	/// <summary>Rising shoulder: 0 up to a, 1 from b on, linear in between.</summary>
	public static float FuncionGrado(float x, float a, float b)
	{
		if (x <= a) return 0f;
		if (x >= b) return 1f;
		return (x - a) / (b - a);
	}

	/// <summary>Falling shoulder: 1 up to a, 0 from b on, linear in between.</summary>
	public static float FuncionGradoInversa(float x, float a, float b)
	{
		return 1f - FuncionGrado(x, a, b);
	}

	/// <summary>Triangle: 0 outside a..c, 1 at the peak b.</summary>
	public static float FuncionTriangulo(float x, float a, float b, float c)
	{
		if (x <= a || x >= c) return 0f;
		return x <= b ? (x - a) / (b - a) : (c - x) / (c - b);
	}

	/// <summary>Trapezoid: 0 outside a..d, 1 on the top b..c, linear on both sides.</summary>
	public static float FuncionTrapezoide(float x, float a, float b, float c, float d)
	{
		if (x <= a || x >= d) return 0f;
		if (x < b) return (x - a) / (b - a);
		if (x <= c) return 1f;
		return (d - x) / (d - c);
	}

	public static float OperadorAND(float a, float b)
	{
		return Mathf.Min(a, b);
	}

	public static float OperadorOR(float a, float b)
	{
		return Mathf.Max(a, b);
	}

	public static float OperadorNOT(float a)
	{
		return 1f - a;
	}
}
