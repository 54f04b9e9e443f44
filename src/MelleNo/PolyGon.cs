using System;
using System.Collections.Generic;
using System.Linq;

namespace MelleNo
{
   internal class Point
   {  // Point
      public double X, Y;
   }  // Point

   internal  class PolyGon
   {  // PolyGon
      public List<Point> myPts = new List<Point>();

      public PolyGon()
      {  // constructor

      }  // constructor

      public PolyGon(List<Point> points)
      {  // constructor
         foreach (Point PT in points)
         {  // foreach
            myPts.Add(PT);
         }  // foreach 
      }  // constructor
      
      public void Add(Point p)
      {  // Add
         myPts.Add(p);
      }  // Add

      public int Count()
      {  // Count
         return (myPts.Count);
      }  // Count

      /// <summary>
      /// Even-odd test that counts the edges crossed by a ray running left from (X, Y). The last
      /// stored point is never read, so a ring whose last point repeats its first is tested in
      /// full. With fewer than four points the result is always false.
      /// </summary>
      public bool FindPoint(double X, double Y)
      {  // findpoint
         int i, j = Count() - 1;
         int j1 = j - 1;
         bool oddNodes = false;       // Initialize as false

         // Iterate the polygon points
         for (i = 0; i < j; i++)
         {  // for
            // The Y test guarantees the two Ys differ, so the division below never divides by
            // zero.
            if (((myPts[i].Y < Y && myPts[j1].Y >= Y) ||
               (myPts[j1].Y < Y && myPts[i].Y >= Y)) &&
               (myPts[i].X + (Y - myPts[i].Y) / (myPts[j1].Y - myPts[i].Y) * (myPts[j1].X - myPts[i].X) < X))
            {  // if
               oddNodes = !oddNodes;
            }  // if
            j1 = i;
         }  // for
         return oddNodes;
      }  // findpoint
   }  // PolyGon
}
