/*
 * Holds one color that can be read or edited as RGB, HSV, HSL, CIE XYZ or CIE L*a*b*. Each form
 * has its own fields and a flag saying whether they are current. Getters compute a missing form on
 * demand from whichever form is current. Setters first make their own form current, then clear the
 * other flags so later reads derive from the edit. Static helpers convert between Color and
 * #RRGGBB text.
 */
using System;
using System.Globalization;
using UnityEngine;



[Serializable]
public class ZOColor{

	public static ZOColor red{
		get{ return new ZOColor(1, 0, 0); }
	}
	public static ZOColor green{
		get{ return new ZOColor(0, 1, 0); }
	}
	public static ZOColor white{
		get{ return new ZOColor(1, 1, 1); }
	}

	/// <summary>
	/// Static, so these settings are shared by every instance. They start at the defaults and can
	/// be reset to them.
	/// </summary>
	public static readonly float DEFAULT_SAT = 0.33f;
	public static readonly float DEFAULT_BLACK = 0.2f;
	public static float precisionBlack = DEFAULT_BLACK;
	public static float precisionSaturation = DEFAULT_SAT;
	public static bool detectColors = true;

	/// <summary>
	/// True means the matching underscore fields hold the current color. No setter clears its own
	/// flag, so at least one of rgb, hsv, hsl or xyz stays true.
	/// </summary>
	private bool hsv;
	private bool rgb;
	private bool hsl;
	private bool xyz;
	private bool cieLab;

	private float _r, _g, _b;
	private float _h, _s, _v;
	private float _H, _S, _L;
	private float _X, _Y, _Z;
	private float _CieL, _Ciea, _Cieb;


	/// <summary>
	/// Setting one channel first makes RGB current so the other two channels are valid, then marks
	/// every other form stale.
	/// </summary>
	public float r {
		get {
			if (!rgb) ComputeRGB();
			return _r;
		}
		set {
			if (!rgb) ComputeRGB();
			_r = value;
			hsv = false;
			hsl = false;
			xyz = false;
			cieLab = false;
		}
	}

	public float g {
		get {
			if (!rgb) ComputeRGB();
			return _g;
		}
		set {
			if (!rgb) ComputeRGB();
			_g = value;
			hsv = false;
			hsl = false;
			xyz = false;
			cieLab = false;
		}
	}

	public float b {
		get {
			if (!rgb) ComputeRGB();
			return _b;
		}
		set {
			if (!rgb) ComputeRGB();
			_b = value;
			hsv = false;
			hsl = false;
			xyz = false;
			cieLab = false;
		}
	}

	/// <summary>
	/// Writing h keeps s and v but marks RGB, HSL, XYZ and Lab stale. The new hue reaches them only
	/// when one of them is next read.
	/// </summary>
	public float h {
		get {
			if (!hsv) ComputeHSV();
			return _h;
		}
		set {
			if (!hsv) ComputeHSV();
			rgb = false;
			hsl = false;
			xyz = false;
			cieLab = false;
			_h = value;
		}
	}

	public float s {
		get {
			if (!hsv) ComputeHSV();
			return _s;
		}
		set {
			if (!hsv) ComputeHSV();
			_s = value;
			rgb = false;
			hsl = false;
			xyz = false;
			cieLab = false;
		}
	}

	public float v {
		get {
			if (!hsv) ComputeHSV();
			return _v;
		}
		set {
			if (!hsv) ComputeHSV();
			_v = value;
			rgb = false;
			hsl = false;
			xyz = false;
			cieLab = false;
		}
	}


	/// <summary>
	/// After writing H, S or L, ComputeHSV converts from HSL before anything else is derived.
	/// </summary>
	public float H {
		get {
			if (!hsl) ComputeHSL();
			return _H;
		}
		set {
			if (!hsl) ComputeHSL();
			_H = value;
			rgb = false;
			hsv = false;
			xyz = false;
			cieLab = false;
		}
	}

	public float S {
		get {
			if (!hsl) ComputeHSL();
			return _S;
		}
		set {
			if (!hsl) ComputeHSL();
			_S = value;
			rgb = false;
			hsv = false;
			xyz = false;
			cieLab = false;
		}
	}
	public float L {
		get {
			if (!hsl) ComputeHSL();
			return _L;
		}
		set {
			if (!hsl) ComputeHSL();
			_L = value;
			rgb = false;
			hsv = false;
			xyz = false;
			cieLab = false;
		}
	}

	/// <summary>
	/// After writing X, Y or Z only XYZ is current, so ComputeRGB takes its XYZ branch and every
	/// other form is then derived through RGB.
	/// </summary>
	public float X {
		get {
			if (!xyz) ComputeXYZ();
			return _X;
		}
		set {
			if (!xyz) ComputeXYZ();
			_X = value;
			rgb = false;
			hsv = false;
			hsl = false;
			cieLab = false;
		}
	}

	public float Y {
		get {
			if (!xyz) ComputeXYZ();
			return _Y;
		}
		set {
			if (!xyz) ComputeXYZ();
			_Y = value;
			rgb = false;
			hsv = false;
			hsl = false;
			cieLab = false;
		}
	}
	public float Z {
		get {
			if (!xyz) ComputeXYZ();
			return _Z;
		}
		set {
			if (!xyz) ComputeXYZ();
			_Z = value;
			rgb = false;
			hsv = false;
			hsl = false;
			cieLab = false;
		}
	}

	/// <summary>
	/// Lab has no setter. It is derived from XYZ and cached until an edit clears cieLab.
	/// </summary>
	public float CieL{
		get{
			if(!cieLab) ComputeCieLab();
			return _CieL;
		}
	}
	public float Ciea{
		get{
			if(!cieLab) ComputeCieLab();
			return _Ciea;
		}
	}
	public float Cieb{
		get{
			if(!cieLab) ComputeCieLab();
			return _Cieb;
		}
	}


	public ZOColor() {
		_r = 0;
		_g = 0;
		_b = 0;
		_h = 0;
		_s = 0;
		_v = 0;
		_H = 0;
		_S = 0;
		_L = 0;

		rgb = true;
		hsv = true;
		hsl = true;
		xyz = false;
		cieLab = false;
	}

	/// <summary>
	/// Bytes are scaled to 0..1, so 255 gives 1.0 and 128 about 0.502. Alpha is dropped.
	/// </summary>
	public ZOColor(Color32 color32) {
		// r g b
		_r = color32.r / 255.0f;
		_g = color32.g / 255.0f;
		_b = color32.b / 255.0f;

		// this is compute base on prev data
		rgb = true;
		hsv = false;
		hsl = false;
		xyz = false;
		cieLab = false;
	}

	
	public ZOColor(float r_, float g_, float b_) {
		// r g b
		_r = r_;
		_g = g_;
		_b = b_;

		// computed
		rgb = true;
		hsv = false;
		hsl = false;
		xyz = false;
		cieLab = false;
	}

	public ZOColor(string hex) {
		Set(hex);
	}

	public void Set(Color color) {
		// r g b
		_r = color.r;
		_g = color.g;
		_b = color.b;

		// computed
		rgb = true;
		hsv = false;
		hsl = false;
		xyz = false;
		cieLab = false;
	}

	/// <summary>
	/// Anything other than '#' followed by exactly six characters, such as null, '#FFF' or
	/// 'FF0000', resets the color to black. Example: '#FF8000' gives r 1, g about 0.502, b 0.
	/// </summary>
	public void Set(string hex) {
		if ((hex == null) || (hex.Length != 7) || (hex[0] != '#')) {
			SetBlack();
			return;
		}

		_r = byte.Parse(hex.Substring(1, 2), NumberStyles.HexNumber) / 255.0f;
		_g = byte.Parse(hex.Substring(3, 2), NumberStyles.HexNumber) / 255.0f;
		_b = byte.Parse(hex.Substring(5, 2), NumberStyles.HexNumber) / 255.0f;

		// computed
		rgb = true;
		hsv = false;
		hsl = false;
		xyz = false;
		cieLab = false;
	}

	/// <summary>
	/// Copies every cached form with its flag, so the copy needs no recomputation.
	/// </summary>
	public ZOColor(ZOColor _t) {
		// copy rgb, computed or not
		rgb = _t.rgb;
		_r = _t._r;
		_g = _t._g;
		_b = _t._b;

		// copy hsv, computed or not
		hsv = _t.hsv;
		_h = _t._h;
		_s = _t._s;
		_v = _t._v;

		// copy hsl, computed or not
		hsl = _t.hsl;
		_H = _t._H;
		_S = _t._S;
		_L = _t._L;

		// copy XYZ, computed or not
		xyz = _t.xyz;
		_X = _t._X;
		_Y = _t._Y;
		_Z = _t._Z;

		// copy CieLab, computed or not
		cieLab = _t.cieLab;
		_CieL = _t._CieL;
		_Ciea = _t._Ciea;
		_Cieb = _t._Cieb;
	}

	/**
	 * Computes HSV from the current RGB or HSL representation, depends on which one was modified.
	 */
	private void ComputeHSV() {
		if (hsv) return;

		// HSL is used when it is current, because after an HSL edit RGB is stale. Example: S 1 and
		// L 0.5 give k 1 and l 1, so v 1 and s 1.
		if (hsl) {
			_h = _H;

			float k = _L * 2;
			float l = _S;
			l *= (k <= 1.0f) ? k : 2 - k;

			_v = (k + l) / 2;

			// k + l is zero only when L is 0, and saturation is then set to 0 instead of dividing
			// by zero.
			if (k + l > 0) {
				_s = (2 * l) / (k + l);
			} else {
				_s = 0;
			}
		} else {
			// ensure rgb
			if (!rgb) ComputeRGB();

			// see https://stackoverflow.com/questions/11388129
			float max = Mathf.Max(_r, Mathf.Max(_g, _b));
			float min = Mathf.Min(_r, Mathf.Min(_g, _b));
			float diff = max - min;

			// Hue is measured from the largest channel, then scaled to 0..1. Example: RGB (1, 0.5,
			// 0) gives v 1, s 1, and h (0.5 - 0) / 1 / 6, about 0.083.
			_v = max;
			if (max != 0) {
				_s = diff / max;
			} else {
				_s = 0;
			}

			if (_s == 0) {
				_h = 0;
			} else {
				if (_r == max) {
					_h = (_g - _b) / diff;
				} else if (_g == max) {
					_h = 2 + (_b - _r) / diff;
				} else if (_b == max) {
					_h = 4 + (_r - _g) / diff;
				}
				_h /= 6;
				// Only the red branch can go negative, when b exceeds g. Adding 1 wraps the hue
				// into range, so -0.1 becomes 0.9.
				if (_h < 0) {
					_h++;
				}
			}
		}

		hsv = true;
	}

	/**
	 * Computes RGB from the current HSV / HSL / XYZ representation, depends on which one was modified.
	 */
	private void ComputeRGB() {
		if (rgb) return;

		// HSV, itself reached from HSL when needed, is the source. The exception is when HSV is
		// stale and XYZ is current, which follows an XYZ edit.
		if (hsv || !xyz) {
			if (!hsv) ComputeHSV();

			// hi picks the sixth of the hue wheel and f the position inside it. Example: h 0.083,
			// s 1, v 1 give hi 0, f 0.5, p 0, q 0.5, t 0.5, so case 0 yields RGB (1, 0.5, 0).
			int hi = (int)Mathf.Floor(_h * 6);

			float f = _h * 6 - hi;
			float p = _v * (1f - _s);
			float q = _v * (1f - f*_s);
			float t = _v * (1f - (1f-f) * _s);

			// The modulo folds h of exactly 1 (hi 6) onto case 0, so hue 1 converts the same as
			// hue 0.
			switch (hi % 6) {
				case 0:
					_r = _v;
					_g = t;
					_b = p;
					break; // R (255), G (0->255), B (0)
				case 1:
					_r = q;
					_g = _v;
					_b = p;
					break; // R (255->0), G (255), B (0)
				case 2:
					_r = p;
					_g = _v;
					_b = t;
					break; // R (0), G (255), B (0->255)
				case 3:
					_r = p;
					_g = q;
					_b = _v;
					break; // R (0), G (255->0), B (255)
				case 4:
					_r = t;
					_g = p;
					_b = _v;
					break; // R (0->255), G (0), B (255)
				case 5:
					_r = _v;
					_g = p;
					_b = q;
					break; // R (255), G (0), B (255->0)

				default: break;
			}
		} else {
			// Compute RGB from XYZ, see algorithm from http://www.easyrgb.com/
			_r = _X *  3.2406f + _Y * -1.5372f + _Z * -0.4986f;
			_g = _X * -0.9689f + _Y *  1.8758f + _Z *  0.0415f;
			_b = _X *  0.0557f + _Y * -0.2040f + _Z *  1.0570f;
			// Linear values are re-encoded with the sRGB curve: a 1/2.4 power above the threshold
			// and a 12.92 slope below it. This undoes the linearisation in ComputeXYZ.
			if (_r > 0.0031308f) {
				_r = 1.055f * Mathf.Pow(_r, 1/2.4f) - 0.055f;
			} else {
				_r = 12.92f * _r;
			}
			if (_g > 0.0031308f) {
				_g = 1.055f * Mathf.Pow(_g, 1/2.4f) - 0.055f;
			} else {
				_g = 12.92f * _g;
			}
			if (_b > 0.0031308f) {
				_b = 1.055f * Mathf.Pow(_b, 1/2.4f) - 0.055f;
			} else {
				_b = 12.92f * _b;
			}

			// clamp between 0 and 1
			_r = Mathf.Clamp01(_r);
			_g = Mathf.Clamp01(_g);
			_b = Mathf.Clamp01(_b);
		}

		rgb = true;
	}

	/**
	 * Computes HSL from the current HSV representation
	 */
	private void ComputeHSL() {
		if (hsl) return;
		if (!hsv) ComputeHSV();

		// Hue carries over unchanged. Example: s 1 and v 1 give L (2 - 1) * 1 / 2 = 0.5 and S 1;
		// when L is 0, S becomes 0.
		_H = _h;
		_L = (2 - _s) * _v;
		_S = _s * _v;
		if (_L > 0) {
			_S /= (_L <= 1) ? _L : (2 - _L);
		} else {
			_S = 0;
		}
		_L /= 2;

		hsl = true;
	}

	public Color GetColor() {
		if (!rgb) ComputeRGB();
		return new Color(_r, _g, _b);
	}
		
	/// <summary>
	/// Reads through the h, s and v getters, so HSV is computed on both colors if it is stale. All
	/// three differences must be under their limits. Example: hues 0.10 and 0.35 differ by 0.25,
	/// which is under 0.3.
	/// </summary>
	public bool IsClose(ZOColor color) {
		if (Mathf.Abs(this.h - color.h) < 0.3f && 
			Mathf.Abs(this.s - color.s) < 0.2f && 
			Mathf.Abs(this.v - color.v) < 0.2f ) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Fills RGB, HSV and HSL directly so nothing needs recomputing, and leaves XYZ and Lab stale.
	/// </summary>
	public void SetBlack() {
		rgb = true;
		_r = 0;
		_g = 0;
		_b = 0;

		hsv = true;
		_h = 0;
		_s = 0;
		_v = 0;

		hsl = true;
		_H = 0;
		_S = 0;
		_L = 0;

		xyz = false;
		cieLab = false;
	}

	public void SetWhite() {
		rgb = true;
		_r = 1;
		_g = 1;
		_b = 1;

		hsv = true;
		_h = 0;
		_s = 0;
		_v = 1;

		hsl = true;
		_H = 0;
		_S = 0;
		_L = 1;

		xyz = false;
		cieLab = false;
	}

	/// <summary>
	/// Prints only the forms whose flags are set, which also shows which caches are current.
	/// </summary>
	public override string ToString() {
		return
				(rgb ? ("RGB(" + _r + " - " + _g + " - " + _b + ")") : "") +
				(hsv ? ("HSV(" + _h + " - " + _s + " - " + _v + ")") : "") +
				(hsl ? ("HSL(" + _H + " - " + _S + " - " + _L + ")") : "") +
				(xyz ? ("XYZ(" + _X + " - " + _Y + " - " + _Z + ")") : "") +
				(cieLab ? ("CieLab(" + _CieL + " - " + _Ciea + " - " + _Cieb + ")") : "");
	}


	/**
	 * Computes XYZ from the current RGB representation
	 */
	private void ComputeXYZ() {
		if (xyz) return;
		// Each channel is linearised from sRGB, then mixed by the matrix. White linearises to 1
		// per channel and gives Y = 0.2127 + 0.7152 + 0.0722 = 1.0.
		if (!rgb) ComputeRGB();

		// compute temp
		float R = (_r <= 0.04045f) ? (_r / 12.92f) : Mathf.Pow((_r + 0.055f) / 1.055f, 2.4f);
		float G = (_g <= 0.04045f) ? (_g / 12.92f) : Mathf.Pow((_g + 0.055f) / 1.055f, 2.4f);
		float B = (_b <= 0.04045f) ? (_b / 12.92f) : Mathf.Pow((_b + 0.055f) / 1.055f, 2.4f);

		// apply matrix
		_X = R * 0.4124564f + G * 0.3575761f + B * 0.1804375f;
		_Y = R * 0.2126729f + G * 0.7151522f + B * 0.0721750f;
		_Z = R * 0.0193339f + G * 0.1191920f + B * 0.9503041f;

		xyz = true;
	}


	/**
	 * Computes CieLab from the XYZ representation.
	 */
	private void ComputeCieLab() {
		if(cieLab)	return;
		if(!xyz)	ComputeXYZ();

		// These are the row sums of the XYZ matrix, so dividing by them maps white to xr = yr = zr
		// = 1.
		const float Xn = 0.95047f;		// D65
		const float Yn = 1.00000f;		// D65
		const float Zn = 1.08883f;		// D65
		// epsilon is (6/29)^3, about 0.008856, and kappa is (29/3)^3, about 903.3. At or below
		// epsilon a linear formula replaces the cube root, and both branches meet at 6/29.
		const float epsilon = (6.0f*6.0f*6.0f)/(29.0f*29.0f*29.0f);
		const float kappa = (29.0f*29.0f*29.0f)/(3.0f*3.0f*3.0f);

		float xr = _X / Xn;
		float yr = _Y / Yn;
		float zr = _Z / Zn;

		float fX = (xr <= epsilon) ? (kappa*xr + 16)/116 : Mathf.Pow(xr, 1/3.0f);
		float fY = (yr <= epsilon) ? (kappa*yr + 16)/116 : Mathf.Pow(yr, 1/3.0f);
		float fZ = (zr <= epsilon) ? (kappa*zr + 16)/116 : Mathf.Pow(zr, 1/3.0f);

		_CieL = 116 * fY - 16;
		_Ciea = 500 * (fX - fY);
		_Cieb = 200 * (fY - fZ);

		cieLab = true;
	}

	/**
	 * Computes the euclidian distance between CIE L*a*b representation of both colors
	 */
	public float DistanceWith(ZOColor color) {
		// Computes Lab on both colors first, then returns their straight-line distance. Example:
		// white against black gives L 100 against 0 with a and b zero, so 100.
		ComputeCieLab();
		color.ComputeCieLab();

		return Mathf.Sqrt ((this._CieL - color._CieL) * (this._CieL - color._CieL) + 
			(this._Ciea - color._Ciea) * (this._Ciea - color._Ciea) + 
			(this._Cieb - color._Cieb) * (this._Cieb - color._Cieb));
			
	}

	/// <summary>
	/// Channels are truncated, not rounded, so 0.5 becomes 127, written '7F'.
	/// </summary>
	public string ToHex() {
		if (!rgb) {
			ComputeRGB();
		}
		return "#" + (((byte)(r*255))).ToString("X2") + (((byte)(g*255))).ToString("X2") + (((byte)(b*255))).ToString("X2");
	}
	public static string ColorToHex(Color32 color)
	{
		return "#" + color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
	}

	public static string ColorToHex(Color color)
	{
		return "#" + ((byte)(255*color.r)).ToString("X2") + ((byte)(255*color.g)).ToString("X2") + ((byte)(255*color.b)).ToString("X2");
	}

	/// <summary>
	/// A wrong length or a missing '#' returns black. A non-hex pair such as '#GG0000' is caught,
	/// logged and also returns black. Parsed colors are opaque.
	/// </summary>
	public static Color HexToColor(string hex)
	{
		if ((hex == null) || (hex.Length != 7) || (hex[0] != '#')) {
			return Color.black;
		}

		try {
			byte r = byte.Parse(hex.Substring(1, 2), NumberStyles.HexNumber);
			byte g = byte.Parse(hex.Substring(3, 2), NumberStyles.HexNumber);
			byte b = byte.Parse(hex.Substring(5, 2), NumberStyles.HexNumber);
			return new Color32(r, g, b, 0xff);
		} catch {
			Debug.LogError ("Cannot parse hex value " + hex);
			return Color.black;
		}
	}

	/// <summary>
	/// Checks only RGB, only while it is current, and only for values above 1.
	/// </summary>
	public void Verify(){
		if(rgb){
			if(_r > 1.0f)	Debug.LogWarning("_r > 1.0f");
			if(_g > 1.0f)	Debug.LogWarning("_g > 1.0f");
			if(_b > 1.0f)	Debug.LogWarning("_b > 1.0f");
		}
	}
}
