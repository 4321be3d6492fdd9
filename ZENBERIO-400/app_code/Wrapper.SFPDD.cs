/*
 * Thin synchronized pass-throughs for SFP-DD module queries: each public method takes the shared
 * connection lock object, forwards its arguments together with the classInstance field to the api_
 * method with the same suffix, and returns that call's bool unchanged. Readings such as status
 * flags, currents and voltages travel back through the ref argument. The I2C pair reads into a ref
 * double and writes a double passed by value. Because every call holds the same lock object, none
 * of these calls overlaps another, or any other code that locks that object.
 */
namespace OBSATIA.app_code
{
    public partial class Wrapper
    {
        //MODPRS
        public bool SFPDD_4054_MODPRS(int index, ref bool status)
        {
            // The lock is released when the return leaves the block, and also when the api_ call
            // throws, because lock expands to Monitor.Enter with a finally that exits.
            lock (ML.FenlatoFrameVariables.ConnectionLockMonitor)
            {
                return api_SFPDD_4054_MODPRS(classInstance, index, ref status);
            }
        }
        //LOS
        public bool SFPDD_4054_LOS(int index, ref bool status)
        {
            lock (ML.FenlatoFrameVariables.ConnectionLockMonitor)
            {
                return api_SFPDD_4054_LOS(classInstance, index, ref status);
            }
        }
        //LOS_DD
        public bool SFPDD_4054_LOS_DD(int index, ref bool status)
        {
            lock (ML.FenlatoFrameVariables.ConnectionLockMonitor)
            {
                return api_SFPDD_4054_LOS_DD(classInstance, index, ref status);
            }
        }
        //Tcurrent
        public bool SFPDD_4054_Current_T(int index, ref double current)
        {
            lock (ML.FenlatoFrameVariables.ConnectionLockMonitor)
            {
                return api_SFPDD_4054_Current_T(classInstance, index, ref current);
            }
        }
        //Rcurrent
        public bool SFPDD_4054_Current_R(int index, ref double current)
        {
            lock (ML.FenlatoFrameVariables.ConnectionLockMonitor)
            {
                return api_SFPDD_4054_Current_R(classInstance, index, ref current);
            }
        }
        //VCCT
        public bool SFPDD_4054_VCCT(int index, ref double voltage)
        {
            lock (ML.FenlatoFrameVariables.ConnectionLockMonitor)
            {
                return api_SFPDD_4054_VCCT(classInstance, index, ref voltage);
            }
        }
        //VCCR
        public bool SFPDD_4054_VCCR(int index, ref double voltage)
        {
            lock (ML.FenlatoFrameVariables.ConnectionLockMonitor)
            {
                return api_SFPDD_4054_VCCR(classInstance, index, ref voltage);
            }
        }
        public bool SFPDD_4054_ReadI2C(int address, ref double Data)
        {
            lock (ML.FenlatoFrameVariables.ConnectionLockMonitor)
            {
                return api_SFPDD_4054_ReadI2C(classInstance, address, ref Data);
            }
        }
        public bool SFPDD_4054_WriteI2C(int address, double Data)
        {
            lock (ML.FenlatoFrameVariables.ConnectionLockMonitor)
            {
                return api_SFPDD_4054_WriteI2C(classInstance, address, Data);
            }
        }
    }
}
