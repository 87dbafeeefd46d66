/*
 * Callback signatures for sorting runs and the TestResult record: per-port timer stop, bin level
 * updates, flow completion with an error flag, and lookups of an outside error code and message.
 */
using System;
using DeviceIO;
using DiskUtil;

namespace WelsaRix
{
    public delegate void StopTimeLabel(int PortIdx);
    public delegate void UpDateUIBinRecord(int BinLevel);

    public struct TestResult
    {
        public byte     fwBurnInTestPassClass;
        public bool[]   fwBurnInTestIsPassVerifyData;
        public double   fwBurnInTestWriteSpeed;
        public double   fwBurnInTestReadSpeed;
        public int      fwBurnInCostTime;

        /// <summary>
        /// These fields match the arguments of ManufactureClass.SetTable_RWSpeedTestResult: verify,
        /// speeds, and write and read pass flags.
        /// </summary>
        public bool     rwSpeedTestIsPassVerifyData;
        public double   rwSpeedTestWriteSpeed;
        public double   rwSpeedTestReadSpeed;
        public bool     rwSpeedTestIsPassWriteSpeed;
        public bool     rwSpeedTestIsPassReadSpeed;

        public bool     isPassMultiCETesting;
    }

    public delegate void SortingFlowCompleteFunction(Int32 portIdx, Int32 isMpProgessError);

    public delegate int SpecialErrCodeOutSide();
    public delegate string SpecialErrMsgOutSide();
}
