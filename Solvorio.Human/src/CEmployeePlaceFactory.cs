/*
 * Plugs the employee place tree into the generic tree factory for the WAGE system through a single
 * instance created on first use. Leaves and nodes are both made by CEmployeePlace.New and differ
 * only in the flag passed. NewBiz and GetView throw NotSupportedException.
 */
using Solvorio.Common;
using Solvorio.Resource;
using Solvorio.Tree;
using System;
using CalrenorExtensionMethods = Solvorio.Resource.CalrenorExtensionMethods;

namespace Solvorio.Human
{
    public class CEmployeePlaceFactory : CTreeFactory<CEmployeePlace>
    {
        private static CEmployeePlaceFactory _instance;

        #region Public methods
        #endregion

        #region static methods
        public static CEmployeePlaceFactory Instance()
        {
            // Creates the instance on the first call and returns that same one afterward.
            return _instance ?? (_instance = new CEmployeePlaceFactory());
        }
        #endregion

        #region Properties that must be implemented
        public override string System => "WAGE";
        public override string ManagerTitle => CalrenorExtensionMethods.Translate("ساختار محل خدمت");
        public override string BizTitle => CalrenorExtensionMethods.Translate("محل خدمت");
        #endregion

        #region Methods that must be implemented
        public override CEmployeePlace NewLeaf(object param, DBSession dbs)
        {
            // param is cast to CEmployeePlace, so an argument of any other type throws
            // InvalidCastException.
            return CEmployeePlace.New((CEmployeePlace)param, true, dbs);
        }

        public override CEmployeePlace NewNode(object param, DBSession dbs)
        {
            return CEmployeePlace.New((CEmployeePlace)param, false, dbs);
        }

        public override CEmployeePlace NewBiz(object param, DBSession dbs)
        {
            throw new NotSupportedException();
        }
        public override void Test()
        {
            
        }
        public override object GetView(object param, EViewAction action)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
