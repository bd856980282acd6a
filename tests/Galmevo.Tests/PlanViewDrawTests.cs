/*
 * Checks that holes added to the main window's blast become objects of its OpenGL plan view once
 * RefreshViews runs.
 */
using System;
using System.Collections.Generic;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.ShotPlus;
using Galmevo.SPCommon;
using Xunit;

namespace Galmevo.Tests
{
    [Collection("Cloud")]
    public class PlanViewDrawTests
    {
        // Holes added to the main window's blast reach its plan view when the views refresh.
        [Fact]
        public void AddedHolesReachThePlanViewOnRefresh()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                var blast = (SPBlast)MainProgramTests.Field(form, "_Project");
                blast.UndoManager.BeginTransaction("Add holes");
                // Four holes 10 m apart along X, each passed Guid.Empty; the view must then hold
                // exactly four objects.
                for (int i = 0; i < 4; i++) blast.AddHole(new T3DVector(10 * i, 0, 100), new T3DVector(10 * i, 0, 88), new HoleDesignData(), Guid.Empty);
                blast.UndoManager.CommitTransaction();
                blast.RefreshViews();
                Assert.Equal(4, ((EVOpenGLControl)MainProgramTests.Field(form, "glControl1")).ViewObjects.Count);
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }
    }
}
