/*
 * Holds three parallel arrays of 16384 doubles, all allocated when an instance is created.
 */
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
namespace OBSATIA

{
public class EyeData
{
public double[] xvalues;
public double[] yvalues;
public double[] berValues;
public EyeData()
{
this.xvalues = new double[16384];
this.yvalues = new double[16384];
this.berValues = new double[16384];
}
}
}
