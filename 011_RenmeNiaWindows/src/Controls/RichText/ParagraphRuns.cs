/*
 * Snapshots a paragraph's runs at construction and maps between TextPointers and character counts
 * over their joined text, so matches spanning several runs can be located. Runs added afterwards
 * are not seen.
 */
using System.Windows.Documents;
using RenmeNia.Util.Document;

namespace RenmeNia.Windows.Controls.RichText
{
	internal class ParagraphRuns
	{
		private Run[] _runs;

		internal ParagraphRuns(Paragraph p)
		{
			_runs = GetRuns(p);
		}

		/// <summary>
		/// Returns -1 when the pointer is not directly inside a Run or that run is not in the
		/// snapshot.
		/// </summary>
		internal int GetRunIndex(TextPointer pos)
		{
			var run = pos.Parent as Run;

			if (run == null)
			{
				return -1;
			}

			for (var i = 0; i < _runs.Length; i++)
			{
				if (run.Equals(_runs[i]))
				{
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Returns text from the position to the paragraph end, or from the paragraph start to it;
		/// empty when the position is in no known run.
		/// </summary>
		internal string GetText(TextPointer pos, LogicalDirection direction)
		{
			var result = string.Empty;
			var runIdx = GetRunIndex(pos);

			if (runIdx != -1)
			{
				if (direction == LogicalDirection.Forward)
				{
					// current run
					result += pos.GetTextInRun(direction);

					// following runs
					for (var i = runIdx + 1; i < _runs.Length; i++)
					{
						result += _runs[i].Text;
					}
				}
				else
				{
					// preceding runs
					for (var i = 0; i < runIdx; i++)
					{
						result += _runs[i].Text;
					}
					// current run
					result += pos.GetTextInRun(direction);
				}
			}

			return result;
		}
		internal string GetText()
		{
			string result = string.Empty;

			for (var i = 0; i < _runs.Length; i++)
			{
				result += _runs[i].Text;
			}

			return result;
		}

		internal TextPointer GetPosition(TextPointer startPos, int cnt)
		{
			if (startPos == null || cnt == -1)
			{
				return null;
			}

			var runIdx = GetRunIndex(startPos);

			var s = startPos.GetTextInRun(LogicalDirection.Forward);
			if (cnt <= s.Length)
			{
				return startPos.GetPositionAtOffset(cnt);
			}

			cnt -= s.Length;
			// following runs
			for (var i = runIdx + 1; i < _runs.Length; i++)
			{
				s = _runs[i].Text;
				if (cnt <= s.Length)
				{
					return _runs[i].ContentStart.GetPositionAtOffset(cnt);
				}
				cnt -= s.Length;
			}

			return null;
		}

		/// <summary>
		/// With runs "ab" and "cde", a count of 3 exceeds 2, leaves 1, and gives the pointer after
		/// 'c'. A count equal to a run's length gives that run's end, not the next run's start. A
		/// count of -1 or beyond the text gives null.
		/// </summary>
		internal TextPointer GetPosition(int cnt)
		{
			if (cnt == -1)
			{
				return null;
			}

			string s;
			for (var i = 0; i < _runs.Length; i++)
			{
				s = _runs[i].Text;
				if (cnt <= s.Length)
				{
					return _runs[i].ContentStart.GetPositionAtOffset(cnt);
				}
				cnt -= s.Length;
			}

			return null;
		}


		private Run[] GetRuns(Paragraph p)
		{
			return DocumentParser.GetRuns(p).ToArray();
		}

	}
}
