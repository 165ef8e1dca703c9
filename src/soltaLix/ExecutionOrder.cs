/*
 * Attribute carrying one integer order value for whatever code reads it.
 */
using System;

namespace soltaLix
{
    public class ExecutionOrder : Attribute
    {
        public int value;

        public ExecutionOrder(int value)
        {
            this.value = value;
        }
    }
}
