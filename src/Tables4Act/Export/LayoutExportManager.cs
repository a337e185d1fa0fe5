/*
 * Converts a record type's layout field data between a stored form and a readable form. Both
 * public methods load that type's field descriptors from the Act framework, split the data into
 * non-empty lines, and rewrite only the line after a marker line. Decoding turns a base64
 * table-and-column name into a display name, and encoding reverses this. Any failure is rethrown
 * with a looked-up prefix and the original message.
 */
using Tables4Act.Shared;
using Tables4Act.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Act.Framework;
using Act.Framework.MutableEntities;

namespace Tables4Act.Export
{
	public static class LayoutExportManager
	{
		public static string DecodeLayoutForExport(CRecordType type, string layoutFieldsData)
		{
			// Each input line adds one output line plus a newline, so a non-empty result ends with
			// a newline.
			string exStr = "";
			try
			{
				List<MutableEntityFieldDescriptor> list = new List<MutableEntityFieldDescriptor>();
				// A record type outside these four leaves the list empty, so every marked line
				// decodes to an empty string.
				if (type == CRecordType.Contact)
				{
					list = GetFieldDescriptors(GetActFramework().Contacts);
				}
				else if (type == CRecordType.Company)
				{
					list = GetFieldDescriptors(GetActFramework().Companies);
				}
				else if (type == CRecordType.Group)
				{
					list = GetFieldDescriptors(GetActFramework().Groups);
				}
				else if (type == CRecordType.Opportunity)
				{
					list = GetFieldDescriptors(GetActFramework().Opportunities);
				}

				// Each character of the looked-up separator acts as a delimiter, and empty entries
				// are dropped, so blank lines vanish from the output.
				string[] lines = layoutFieldsData.Split(LookupString(3880).ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				for (int index = 0; index < lines.Length; index++)
				{
					string line = lines[index];
					string outputLine = line;
					// Index 0 has no previous line, so the first line always passes through
					// unchanged.
					if (index != 0 && lines[index - 1].Trim() == LookupString(4118))
					{
						// Drops the first 8 and the last 9 characters of the trimmed line. For
						// example, a 30-character line yields the 13 characters starting at index
						// 8. A line shorter than 17 characters throws, and the catch below rewraps
						// the error.
						string base64Name = line.Trim().Substring(8, line.Trim().Length - 17);
						string qualifiedName = Encoding.UTF8.GetString(Convert.FromBase64String(base64Name));
						MutableEntityFieldDescriptor mutableEntityFieldDescriptor;
						// One special name is matched on column name alone, not on table,
						// separator and column.
						if (qualifiedName.ToUpper() == LookupString(4188))
						{
							mutableEntityFieldDescriptor = list.Where(x => x.ColumnName.ToUpper() == LookupString(4924)).FirstOrDefault();
						}
						else
						{
							mutableEntityFieldDescriptor = list.Where(x => x.TableName.ToUpper() + LookupString(4298) + x.ColumnName.ToUpper() == qualifiedName.ToUpper()).FirstOrDefault();
						}
						// An unmatched field becomes an empty line instead of raising an error.
						outputLine = mutableEntityFieldDescriptor != null ? mutableEntityFieldDescriptor.DisplayName : "";
					}
					exStr = exStr + outputLine + Environment.NewLine;
				}
			}
			catch (Exception ex)
			{
				// Only the message survives; the original exception's type and stack trace are
				// lost.
				throw new Exception(LookupString(4238) + ex.Message);
			}
			return exStr;
		}

		public static string EncodeLayoutForImport(CRecordType type, string layoutFieldsData)
		{
			string exStr = "";
			try
			{
				List<MutableEntityFieldDescriptor> list = new List<MutableEntityFieldDescriptor>();
				if (type == CRecordType.Contact)
				{
					list = GetFieldDescriptors(GetActFramework().Contacts);
				}
				else if (type == CRecordType.Company)
				{
					list = GetFieldDescriptors(GetActFramework().Companies);
				}
				else if (type == CRecordType.Group)
				{
					list = GetFieldDescriptors(GetActFramework().Groups);
				}
				else if (type == CRecordType.Opportunity)
				{
					list = GetFieldDescriptors(GetActFramework().Opportunities);
				}

				string[] lines = layoutFieldsData.Split(LookupString(3880).ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				for (int index = 0; index < lines.Length; index++)
				{
					string line = lines[index];
					string outputLine = line;
					if (index != 0 && lines[index - 1].Trim() == LookupString(4118))
					{
						string fieldDisplayName = line.Trim();
						// When several fields share a display name, ignoring case, the first one
						// wins.
						MutableEntityFieldDescriptor mutableEntityFieldDescriptor = list.Where(x => x.DisplayName.ToLower() == fieldDisplayName.ToLower()).FirstOrDefault();
						if (mutableEntityFieldDescriptor == null)
						{
							outputLine = LookupString(4346);
						}
						else
						{
							// Mirrors the decode path: the UTF-8 bytes of table name, separator
							// and column name, base64-encoded.
							string base64Name = Convert.ToBase64String(Encoding.UTF8.GetBytes(mutableEntityFieldDescriptor.TableName + LookupString(4298) + mutableEntityFieldDescriptor.ColumnName));
							outputLine = LookupString(4304) + base64Name + LookupString(4324);
						}
					}
					exStr = exStr + outputLine + Environment.NewLine;
				}
			}
			catch (Exception ex)
			{
				throw new Exception(LookupString(4238) + ex.Message);
			}
			return exStr;
		}

		private static ActFramework GetActFramework()
		{
			return ActHelper.GetActFwk();
		}

		private static List<MutableEntityFieldDescriptor> GetFieldDescriptors(MutableEntityManager manager)
		{
			return manager.GetMutableEntityFieldDescriptors().ToList();
		}

		private static string LookupString(int id)
		{
			return (string)global::e.ResourceStrings.xr(id);
		}
	}
}
