/*
 * An exception that carries only a message. Helper throws it for bad input.
 */
using System;

namespace WGCommon.Exceptions
{
	public class WrongParametersException : Exception
	{
		public WrongParametersException(string msg) : base(msg)
		{
		}
	}
}
