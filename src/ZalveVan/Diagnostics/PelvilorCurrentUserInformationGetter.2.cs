/*
 * Answers user-information queries for diagnostics: a user name, a per-user identifier kept in a
 * file, and an environment type. Each instance creates one logger in a field initializer, and
 * every method reports its progress through it. The identifier is read from a file under the local
 * application data folder. Any failure while reading or validating it leads to a new value being
 * written to that file, so later calls can read it back. The environment type starts from a
 * default and is replaced only by an accepted value.
 */
using System;
using System.IO;
using System.Security;
using System.Windows;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.Internal;
using Licensing;

namespace ZalveVan.Diagnostics
{
	public class PelvilorCurrentUserInformationGetter : IIdeaCurrentUserInformationGetter
	{
		private readonly IIdeaLogger ideaLogger = Holder0682.Invoke(ResourceStrings.Get(10189), default(LoggerCreationOptions));

		public string GetUserName()
		{
			return Holder1152.Invoke();
		}

		public string GetUniqueUserIdentifier()
		{
			// path is the folder under LocalApplicationData, and text is the identifier file
			// inside it.
			string path = Holder120.Invoke(SingletonHolder0372.Invoke(Environment.SpecialFolder.LocalApplicationData), SingletonHolder073.Invoke());
			string text = Holder120.Invoke(path, ResourceStrings.Get(8713));
			try
			{
				LogInfoWriter.Call(this.ideaLogger, SingletonHolder136.Invoke(ResourceStrings.Get(8738), text, ResourceStrings.Get(8797)), AttachmentHookHolder.AttachmentAppenderCallback);
				using (StreamReader streamReader = Orchard.Invoke(text))
				{
					string text2 = SharedHolder138.Call(streamReader);
					// A missing first line, or one for which SingletonHolder92 does not return 36,
					// is thrown as an exception so the catch block below replaces the file.
					if (text2 == null || SingletonHolder92.Call(text2) != 36)
					{
						throw SharedHolder120.Invoke(SingletonHolder136.Invoke(ResourceStrings.Get(8802), text, ResourceStrings.Get(8797)));
					}
					LogWriter.Call(this.ideaLogger, SingletonHolder136.Invoke(ResourceStrings.Get(8907), text2, ResourceStrings.Get(8797)), AttachmentHookHolder.AttachmentAppenderCallback);
					return text2;
				}
			}
			catch (Exception ex)
			{
				string[] failureParts = StringArrayFactory.CreateStringArray(5);
				failureParts[0] = ResourceStrings.Get(8738);
				failureParts[1] = text;
				failureParts[2] = ResourceStrings.Get(8948);
				failureParts[3] = SingletonHolder1173.Call(ex);
				failureParts[4] = ResourceStrings.Get(8989);
				LogInfoWriter.Call(this.ideaLogger, SingletonHolder1302.Invoke(failureParts), AttachmentHookHolder.AttachmentAppenderCallback);
				// Before the new value is written, path is passed to Holder1112 when
				// SharedHolder28 returns true for it, and to Lumen when Hasp returns false.
				if (SharedHolder28.Invoke(path))
				{
					LogWriter.Call(this.ideaLogger, SingletonHolder136.Invoke(ResourceStrings.Get(9060), path, ResourceStrings.Get(9073)), AttachmentHookHolder.AttachmentAppenderCallback);
					Holder1112.Invoke(path);
				}
				if (!Hasp.Invoke(path))
				{
					LogWriter.Call(this.ideaLogger, SingletonHolder136.Invoke(ResourceStrings.Get(9118), path, ResourceStrings.Get(8797)), AttachmentHookHolder.AttachmentAppenderCallback);
					Lumen.Invoke(path);
				}
				string text3 = SingletonHolder095.Invoke().ToString();
				// The new value is written with false as the second argument, and the file is then
				// marked Hidden and ReadOnly. An exception from these steps escapes the catch
				// block and reaches the caller.
				using (StreamWriter streamWriter = SingletonHolder0152.Invoke(text, false))
				{
					SingletonHolder098.Call(streamWriter, text3);
				}
				Zinnia.Invoke(text, FileAttributes.Hidden | FileAttributes.ReadOnly);
				string[] createdParts = StringArrayFactory.CreateStringArray(5);
				createdParts[0] = ResourceStrings.Get(9159);
				createdParts[1] = text3;
				createdParts[2] = ResourceStrings.Get(9238);
				createdParts[3] = text;
				createdParts[4] = ResourceStrings.Get(8797);
				LogWriter.Call(this.ideaLogger, SingletonHolder1302.Invoke(createdParts), AttachmentHookHolder.AttachmentAppenderCallback);
				return text3;
			}
		}

		public string GetIdeaEnvironmentType()
		{
			// text holds the default, which is returned when no value is accepted.
			string text = ResourceStrings.Get(9277);
			try
			{
				LogInfoWriter.Call(this.ideaLogger, ResourceStrings.Get(9298), AttachmentHookHolder.AttachmentAppenderCallback);
				string environmentVariable = Pier.Invoke(ResourceStrings.Get(9490));
				LogWarningWriter.Call(this.ideaLogger, SingletonHolder136.Invoke(ResourceStrings.Get(9533), (environmentVariable != null) ? SingletonHolder136.Invoke(ResourceStrings.Get(9582), environmentVariable, ResourceStrings.Get(9582)) : ResourceStrings.Get(9585), ResourceStrings.Get(9594)), AttachmentHookHolder.AttachmentAppenderCallback);
				if (environmentVariable != null)
				{
					// The value is accepted only if it matches one of five resource strings, and
					// the last of these is the same string as the default.
					if (SingletonHolder1013.Invoke(environmentVariable, ResourceStrings.Get(9597)) || SingletonHolder1013.Invoke(environmentVariable, ResourceStrings.Get(9620)) || SingletonHolder1013.Invoke(environmentVariable, ResourceStrings.Get(9655)) || SingletonHolder1013.Invoke(environmentVariable, ResourceStrings.Get(9688)) || SingletonHolder1013.Invoke(environmentVariable, ResourceStrings.Get(9277)))
					{
						LogInfoWriter.Call(this.ideaLogger, ResourceStrings.Get(9697), AttachmentHookHolder.AttachmentAppenderCallback);
						text = environmentVariable;
					}
					else
					{
						// A rejected value is logged through Kerf, and the default is kept.
						Kerf.Call(this.ideaLogger, SingletonHolder136.Invoke(ResourceStrings.Get(9800), (environmentVariable == null) ? ResourceStrings.Get(9585) : SingletonHolder136.Invoke(ResourceStrings.Get(9582), environmentVariable, ResourceStrings.Get(9582)), ResourceStrings.Get(9594)), AttachmentHookHolder.AttachmentAppenderCallback);
					}
				}
				else
				{
					LogInfoWriter.Call(this.ideaLogger, ResourceStrings.Get(9885), AttachmentHookHolder.AttachmentAppenderCallback);
				}
				LogWriter.Call(this.ideaLogger, SingletonHolder136.Invoke(ResourceStrings.Get(10037), text, ResourceStrings.Get(8797)), AttachmentHookHolder.AttachmentAppenderCallback);
			}
			catch (Exception ex)
			{
				// The exception is only logged. text is returned as it stood, so a value accepted
				// before the failure is still returned.
				SingletonHolder057.Call(this.ideaLogger, ResourceStrings.Get(10080), ex, AttachmentHookHolder.AttachmentAppenderCallback);
			}
			return text;
		}
	}
}
