namespace TryGdiPlus.Extensions
{
	using System;
	using System.CodeDom.Compiler;
	using System.Globalization;
	using System.IO;
	using System.Runtime.Serialization;
	using System.Security.Permissions;

	/// <summary>
	/// Represents compiler error.
	/// </summary>
	[Serializable]
	public class CompilerErrorException : ExtensionPointException, ISerializable
	{
		/// <summary>
		/// Source code.
		/// </summary>
		private string _codeSource;

		/// <summary>
		/// Result of compiling.
		/// </summary>
		private CompilerResults _compilerResults;

		/// <summary>
		/// Initializes a new instance of the <see cref="CompilerErrorException"/> class.
		/// </summary>
		public CompilerErrorException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CompilerErrorException"/> class.
		/// </summary>
		/// <param name="compilerResults">The comilation results.</param>
		/// <param name="codeSource">The code source.</param>
		public CompilerErrorException(string codeSource, CompilerResults compilerResults)
		{
			_codeSource = codeSource;
			_compilerResults = compilerResults;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CompilerErrorException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		public CompilerErrorException(string message) : base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CompilerErrorException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="inner">The inner.</param>
		public CompilerErrorException(string message, Exception inner) : base(message, inner)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CompilerErrorException"/> class.
		/// </summary>
		/// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
		protected CompilerErrorException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// These keys must match the ones written in GetObjectData, or deserialization throws.
			_codeSource = info.GetString("CodeSource");
			_compilerResults = (CompilerResults)info.GetValue("CompilerResults", typeof(CompilerResults));
		}

		/// <summary>
		/// Gets the code source.
		/// </summary>
		/// <value>The code source.</value>
		public string CodeSource
		{
			get { return _codeSource; }
		}

		/// <summary>
		/// Gets the compiler results.
		/// </summary>
		/// <value>The compiler results.</value>
		public CompilerResults CompilerResults
		{
			get { return _compilerResults; }
		}

		/// <summary>
		/// When overridden in a derived class, sets the <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> with information about the exception.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"></see> that contains contextual information about the source or destination.</param>
		/// <PermissionSet>
		///		<IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="SerializationFormatter"/>
		/// </PermissionSet>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("CodeSource", _codeSource);
			info.AddValue("CompilerResults", _compilerResults);
			base.GetObjectData(info, context);
		}

		/// <summary>
		/// When implemented by a class, populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> to populate with data.</param>
		/// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"></see>) for this serialization.</param>
		/// <exception cref="T:System.Security.SecurityException">Requires SerializationFormatter permission.</exception>
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The interface entry checks info and forwards to the protected virtual method, so
			// derived classes add their own data by overriding that method.
			if (info == null)
			{
				throw new ArgumentNullException("info");
			}

			GetObjectData(info, context);
		}

		/// <summary>
		/// Gets the method body offset.
		/// </summary>
		/// <param name="methodName">Name of the method.</param>
		public Range GetMethodBodyOffset(string methodName)
		{
			if (methodName == null)
			{
				throw new ArgumentNullException("methodName");
			}

			int firstLine = 0;
			int lastLine = 0;
			// CodeSource is null for instances built with the message-only constructors, and
			// StringReader then throws ArgumentNullException.
			using (StringReader reader = new StringReader(CodeSource))
			{
				int currentLine = 0;
				string line = null;
				// For methodName "Draw" the marker is "/// BeginMethod:Draw". The name must match
				// exactly at the end of the line.
				string beginMethodLine = string.Format(CultureInfo.CurrentCulture, "/// BeginMethod:{0}", methodName);
				string endMethodLine = string.Format(CultureInfo.CurrentCulture, "/// EndMethod:{0}", methodName);
				while ((line = reader.ReadLine()) != null)
				{
					currentLine++;
					// The marker only has to end the line, so indentation or other text before it
					// is allowed. If several BeginMethod lines come before the end marker, the
					// last one wins.
					if (line.EndsWith(beginMethodLine))
					{
						firstLine = currentLine + 3;
					}
					else if (line.EndsWith(endMethodLine))
					{
						lastLine = currentLine - 2;
						break;
					}
				}
			}

			// Lines are counted from 1, so zero means that marker was not found. Range.Empty is
			// returned rather than a half-known range.
			if (firstLine != 0 && lastLine != 0)
			{
				return new Range(firstLine, lastLine);
			}
			else
			{
				return Range.Empty;
			}
		}
	}
}
