/*
 * Error codes, where ERROR_NONE is zero, the enum's default value.
 */
namespace de.torrenix.ntmonitor
{
    public enum SWNT_ERROR { 
			    ERROR_NONE = 0,
                /// <summary>
                /// Members run implicitly from 1 to 6 up to ERROR_PORT_OPEN, then jump to fixed
                /// values.
                /// </summary>
                ERROR_MODEM_CONNECT_FAILED,
                ERROR_MODEM_NOT_CONNECTED,
                ERROR_PORT_NOT_OPEN,
			    ERROR_COMMAND_EXECUTION_FAILED,
			    ERROR_RX_EXCEPTION,
			    ERROR_PORT_OPEN,
			    ERROR_JOB_ABORTED = 20,
			    ERROR_TIMEOUT = 30,
                ERROR_WRITE_DB = 40,
                ERROR_INTERNAL = 99
                };
}
