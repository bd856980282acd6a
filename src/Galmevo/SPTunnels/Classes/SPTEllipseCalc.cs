/*
 * Computes ellipse perimeters and maps between a distance along the perimeter and a point or angle
 * on it. GetPerimeterLength picks one of two series depending on how flat the ellipse is. Arc
 * lengths come from a fixed-step Simpson integral of EllipseCircumference. That integrand reads
 * the two static radius fields, so GetPointAroundPerimeter and GetDistanceAroundPerimeter set
 * those fields before every integration, and calls must not interleave. GetPointAroundPerimeter
 * inverts the arc length by regula falsi on the parametric angle.
 */
using System;
using Galmevo.EVLibrary;

namespace Galmevo.SPTunnels.Classes
{
  public class SPTEllipseCalc
  {
    /// <summary>
    /// Radii read by EllipseCircumference; they are written by the two public perimeter-walking
    /// methods before each integration.
    /// </summary>
    private static double globEllipseMajor = 0d;
    private static double globEllipseMinor = 0d;

    //Approximation by Ramanujan
    public static double RamanujanApproximationII(double EllipseMajor, double EllipseMinor)
    {
      // EllipseCircumference = pi(a+b)[1+3((a-b)/(a+b))2/(10+√(4-3((a-b)/(a+b))2)]    where a= Major radius b= minor
      double a = EllipseMajor;
      double b = EllipseMinor;
      // Example: a = 3, b = 1 gives h = 4/16 = 0.25.
      double h = (a - b) * (a - b) / ((a + b) * (a + b));
      return Math.PI * (a + b) * (1d + 3d * h / (10d + Math.Sqrt(4d - 3d * h)));
    }

    public delegate double SimpleFunc(double u);

    /// <summary>
    /// Sums the Gauss–Kummer series 1 + Σ terms in h. Each term is the previous one times
    /// h·((i−1.5)/i)², so the first term is 0.25h. The loop stops when a term no longer changes the
    /// sum in double precision.
    /// </summary>
    private static double gk(double h)
    {
      double product = 0d;
      double factor = 1d;
      double i = 0d;
      while (product + factor != product)
      {
        i = i + 1d;
        double h1 = (i - 1.5) / i;
        factor = h * factor * h1 * h1;
        product = product + factor;
      }
      return (1d + product);
    }

    /// <summary>
    /// Series in x = (b/a)², used for flat ellipses. It needs x &gt; 0 because of Log(16/x), and it
    /// loops until the sum stops changing.
    /// </summary>
    private static double cayley(double x)
    {
      double outer = Math.Log(16d / x) - 1d;
      double inner = x / 4d;
      double i = 1d;
      double product = 0d;
      double factor = inner * outer;
      double h1 = (i - 0.5) / i;
      double h2 = 0.5 / ((i - 0.5) * i);
      while (product != product + factor)
      {
        product = product + factor;
        i = i + 1d;
        inner = x * inner * h1;
        h1 = (i - 0.5) / i;
        inner = inner * h1;
        outer = outer - h2;
        h2 = 0.5 / ((i - 0.5) * i);
        outer = outer - h2;
        factor = inner * outer;
      }
      return 1d + product;
    }

    /// <summary>
    /// Swaps the radii so a is the larger. It uses the Cayley series when b &lt; 0.28a, for example
    /// a = 10, b = 2 gives x = 0.04. Otherwise it uses Gauss–Kummer, for example a = 10, b = 5
    /// gives h = (5/15)² = 1/9.
    /// </summary>
    public static double GetPerimeterLength(double EllipseMajor, double EllipseMinor)
    {
      double a = EllipseMajor;
      double b = EllipseMinor;
      double dist;

      if (a < b)
      {
        double temp = a;
        a = b;
        b = temp;
      }
      if (b < (0.28 * a))
        dist = (4d * a) * cayley(b * b / (a * a));
      else
      {
        double h = Math.Pow((a - b) / (a + b), 2d);
        dist = Math.PI * (a + b) * gk(h);
      }
      return dist;
    }

    /// <summary>
    /// Speed of the point (a·cos u, b·sin u) at parameter u. Integrating it over u gives arc length
    /// from u = 0.
    /// </summary>
    public static double EllipseCircumference(double u)
    {
      double op1 = globEllipseMajor * Math.Sin(u);
      double op2 = globEllipseMinor * Math.Cos(u);
      return Math.Sqrt(op1 * op1 + op2 * op2);
    }

    /// <summary>
    /// Composite Simpson rule over 100 fixed intervals, weighting odd interior points 4 and even
    /// ones 2. Over [0, π] the step is π/100.
    /// </summary>
    public static double SimpsonIntegral(double xl, double xr, SimpleFunc Func)
    {
      double h = (xr - xl) / 100.0;
      double Result = Func(xr) + Func(xl);
      for (int i = 1; i <= 99; i++)
        if (i % 2 == 0)
          Result += 2d * Func(xl + i * h);
        else
          Result += 4d * Func(xl + i * h);
      return h / 3d * Result;
    }

    /// <summary>
    /// Wraps DistAround into [0, perimeter], then searches u in [0, 2π] for the arc length equal to
    /// it. The output is the point (a·cos u, b·sin u).
    /// </summary>
    public static void GetPointAroundPerimeter(double EllipseMajor, double EllipseMinor, double DistAround, out double x, out double y)
    {
      globEllipseMajor = EllipseMajor;
      globEllipseMinor = EllipseMinor;
      double PerimeterLength = GetPerimeterLength(EllipseMajor, EllipseMinor);
      while (DistAround < 0d)
        DistAround = DistAround + PerimeterLength;
      while (DistAround > PerimeterLength)
        DistAround = DistAround - PerimeterLength;
      double xl = 0d;
      double yl = 0d - DistAround;
      double xr = 2d * Math.PI;
      double yr = PerimeterLength - DistAround;
      double xn;
      double yn;
      // yr − yl equals the perimeter, so the first guess is DistAround·2π/perimeter, a
      // proportional share of the full turn.
      xn = DistAround * (xr - xl) / (yr - yl);
      do
      {
        yn = SimpsonIntegral(0f, xn, new SimpleFunc(SPTEllipseCalc.EllipseCircumference)) - DistAround;
        if (yn < 0d)
        {
          xl = xn;
          yl = yn;
        }
        else
        {
          xr = xn;
          yr = yn;
        }

        // The bracket end whose residual has the same sign as yn is replaced. The next guess
        // interpolates linearly between the two ends. The loop stops when the residual or the
        // bracket height falls to 1e-3 or below.
        if (Math.Abs(yr - yl) >= 1e-3)
          xn = xl - yl * (xr - xl) / (yr - yl);
      } while (Math.Abs(yn) > 1e-3 && Math.Abs(yr - yl) > 1e-3);
      x = EllipseMajor * Math.Cos(xn);
      y = EllipseMinor * Math.Sin(xn);
    }

    /// <summary>
    /// Turns a polar angle into the ellipse parameter using tan t = (a/b)·tan θ, integrates arc
    /// length up to t, and wraps the result into [0, perimeter].
    /// </summary>
    public static double GetDistanceAroundPerimeter(double EllipseMajor, double EllipseMinor, double angle)
    {
      globEllipseMajor = EllipseMajor;
      globEllipseMinor = EllipseMinor;
      double PerimeterLength = GetPerimeterLength(EllipseMajor, EllipseMinor);
      double AngleLength;
      // Near vertical angles (|cos| < 0.1) the angle is used directly as the parameter.
      if (Math.Abs(Math.Cos(angle)) < 0.1d)
        AngleLength = angle;
      else
        AngleLength = Math.Atan2(Math.Sin(angle) * EllipseMajor, Math.Cos(angle) * EllipseMinor);
      double result = SimpsonIntegral(0d, AngleLength, new SimpleFunc(SPTEllipseCalc.EllipseCircumference));
      // Atan2 can return a negative parameter, giving a negative length; adding the perimeter maps
      // it to the equivalent forward distance.
      while (result < 0d)
        result = result + PerimeterLength;
      while (result > PerimeterLength)
        result = result - PerimeterLength;
      return result;
    }
  }
}
