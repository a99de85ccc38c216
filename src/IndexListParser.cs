using System;
using System.Collections.Generic;

namespace Intel.DAL.Common.BinaryUtilities
{
	/// <summary>
	/// Simple utility class containing static functions helpful for parsing 
	/// <see cref="IndexList"/> strings.
	/// </summary>
	public static class IndexListParser
	{

		#region parsing strings representing simple IndexLists

		/// <summary>
		/// Marks that no relative '+' or '-' operator is pending on a number.
		/// </summary>
		internal const char NO_RELATIVE = '\0';


		/// <summary>
		/// Attempts to create an IndexList from an IndexList formatted string.  Note that despite being named IndexList, this string parser
		/// actually parses unsigned numbers (i.e. Indices)
		/// </summary>
		/// <param name="str">The string to parse</param>
		/// <param name="strOffset">The index into the string at which to start parsing</param>
		/// <param name="throwException">Whether to throw exceptions on bad index list string or simply return false</param>
		/// <param name="indexList">An out parameter that receives the newly created <see cref="IndexList"/>.  In the event of a parse error, it will be <b>null</b>.</param>
		/// <param name="newStrOffset">An out parameter that assigns strOffset to of the ending valid character used in the parse<br/>  In the event of an error, this parameter will remain unchanged.</param>
		/// <param name="side">Determines which direction to start processing the IndexList from (when none is given, a leading ',' selects appending from the left, otherwise from the right)</param>
		/// <param name="forceLong">Ensures that the internal index list is a long index list when <see langword="true"/>, otherwise the internal index list may be of the long type.  The latter is more efficient where speed in cases where memory/storage space isn't a big concern (generally only a problem for IndexLists with gigantic ranges)</param>
		/// <returns><b>true</b> if the string was parsed, <b>false</b> otherwise.</returns>
		public static bool TryCreateIndexList(string str, int strOffset, bool throwException, out IndexList indexList, out int newStrOffset, EIndexListFactorySide side, bool forceLong)
		{
			indexList = null;
			newStrOffset = strOffset;

			#region Validate string arguments and parse out tokens
			char startRangeListToken = '#', endRangeListToken = '#';

			if (str == null)
			{
				if (throwException)
				{
					throw new ArgumentNullException("str", "The string for the IndexList is null, cannot parse.");
				}
				return false;
			}
			int strLen = str.Length;

			//special case:  where str is zero length.  make an empty IndexList
			if (strLen == 0)
			{
				// An empty string is accepted as an empty list even when strOffset is nonzero.
				if (forceLong)
					indexList = new IndexListStandard63();
				else
					indexList = new IndexListStandard();
				return true;
			}

			IndexList newIndexList;
			if (forceLong)
				newIndexList = new IndexListStandard63();
			else
				newIndexList = new IndexListStandard();

			// An offset at or past the end hands back an empty list but still reports false, and
			// never throws.
			if (strOffset >= strLen)
			{
				indexList = newIndexList;
				return false;
			}

			long currentNumber = -1;
			bool hexMode = false;

			//create a range of numbers, not necessarily SUCCESSIVE.
			LongRangeRecord currentRange = new LongRangeRecord();


			// An opening bracket or quote is consumed and its partner becomes the terminator.
			// Without one, both tokens stay '#', so a '#' ends an unbracketed string.
			startRangeListToken = str[strOffset];
			switch (startRangeListToken)
			{
				case '[':
					endRangeListToken = ']';
					strOffset++;
					break;
				case '(':
					endRangeListToken = ')';
					strOffset++;
					break;
				case '\'':
					endRangeListToken = '\'';
					strOffset++;
					break;
				case '"':
					endRangeListToken = '"';
					strOffset++;
					break;
				default:
					startRangeListToken = endRangeListToken;
					break;
			}

			EIndexListFactorySide parseStartSide;

			//when no side is given, a leading "," selects appending from the left
			if (side == EIndexListFactorySide.Default)
			{
				if (strOffset < strLen && str[strOffset] == ',')
				{
					parseStartSide = EIndexListFactorySide.OverrideLeft;
					strOffset++;
				}
				else
				{
					// With no leading comma, the list is taken from the right.
					parseStartSide = EIndexListFactorySide.OverrideRight;
				}
			}
			else
			{
				parseStartSide = side;
			}

			int hexDigitCount = 0;
			#endregion

			//parse all meaningful characters in the string
			//start index is valid, but end index might be past the end of the string
			//so loop while index is valid and we haven't hit the end range list token.
			int i;
			for (i = strOffset; i < strLen; i++)
			{
				char c = str[i];

				// For quotes the start and end tokens are equal, so this check must come first:
				// the second quote closes the list rather than counting as a nested start.
				// Stepping i past the terminator makes newStrOffset point just after it.
				if (c == endRangeListToken)
				{
					i++;
					break;
				}

				if (c == startRangeListToken)
				{
					if (throwException)
						throw new Exception("encountered another starting token '" + startRangeListToken + "' trying to parse for a simple IndexList");
					else
						return false;
				}

				switch (c)
				{
					#region white space management


					case '\t':
						continue;
					case '\n':
						continue;
					case '\r':
						continue;
					case ' ':
						continue;
					#endregion

					//number parsing
					case '0':
					case '1':
					case '2':
					case '3':
					case '4':
					case '5':
					case '6':
					case '7':
					case '8':
					case '9':
						// The 0 of a "0x" prefix is not counted, because hexMode is still false
						// when it is read.
						if (hexMode)
							hexDigitCount++;
						//don't touch it if first value it
						if (currentNumber < 0)
						{
							currentNumber = c - '0';
						}
						else
						{
							//Shifting left by 4 is the same as multiplying by 16
							currentNumber = c - '0' + ((hexMode == false) ? currentNumber * 10 : currentNumber << 4);
						}
						continue;

					//Upper and Lower case X.  Support 0X and 0x.
					case 'X':
					case 'x':
						// 'x' is valid only when the number so far is exactly zero. "0x" and "00x"
						// start hex mode, while "1x" and a bare "x" are errors.
						if (currentNumber == 0)
						{
							hexMode = true;
							currentNumber = -1; // digits after the prefix start a new number
						}
						else
						{
							if (throwException)
								throw new BadIndexListStringException("'" + c + "' used without 0", str, i);
							else
								return false;
						}
						continue;

					//parsing Hex numbers
					case 'a':
					case 'b':
					case 'c':
					case 'd':
					case 'e':
					case 'f':
						if (hexMode)
						{
							//Increment count to aid in evalation of number's size
							hexDigitCount++;
							// A letter right after "0x" finds no number yet, and starting from 0
							// keeps -1 from being shifted into the value. Example: "0xff" gives
							// 15, then 15 * 16 + 15 = 255.
							if (currentNumber == -1)
							{
								currentNumber = 0;
							}
							currentNumber = c - 'a' + 10 + (currentNumber << 4);
						}
						else
						{
							if (throwException)
								throw new BadIndexListStringException("'" + c + "' used outside hex number", str, i);
							else
								return false;

						}
						continue;

					//Parse Upper case hex letters
					case 'A':
					case 'B':
					case 'C':
					case 'D':
					case 'E':
					case 'F':
						if (hexMode)
						{
							//Increment count to aid in evalation of number's size
							hexDigitCount++;
							if (currentNumber == -1)
							{
								currentNumber = 0;
							}
							currentNumber = c - 'A' + 10 + (currentNumber << 4);
						}
						else
						{
							if (throwException)
								throw new BadIndexListStringException("'" + c + "' used outside hex number", str, i);
							else
								return false;
						}
						continue;
					//found comma, append currentnumber
					case ',':
						// A comma closes the current value or range. A comma with no number before
						// it, as in ",," or "1:,", is an error.
						if (currentNumber >= 0)
						{
							//Convert any IndexListStandard to IndexListStandard63 should a value need it
							newIndexList = Append(newIndexList, currentRange, parseStartSide, currentNumber, hexDigitCount);
							currentRange.Clear();
							currentNumber = -1;
							hexDigitCount = 0;
							hexMode = false;
						}
						else
						{
							if (throwException)
								throw new BadIndexListStringException("unexpected comma", str, i);
							else
								return false;
						}
						continue;

					//found colon, store current number into setRange and move on
					case ':':
						// The number before a colon becomes the range's firstValue, and the number
						// after it reaches Append as the other end.
						if (currentNumber >= 0)
						{
							currentRange.firstValue = currentNumber;
							currentNumber = -1;
							hexDigitCount = 0;
							hexMode = false;
						}
						else
						{
							if (throwException)
								throw new BadIndexListStringException("unexpected colon", str, i);
							else
								return false;
						}

						continue;

					default:
						if (throwException)
							throw new BadIndexListStringException("unexpected character '" + c + "'", str, i);
						else
							return false;

				}
			}

			// A string ending in a comma or colon, or holding no number, leaves currentNumber
			// negative and falls through to the end-of-string error.
			if (currentNumber >= 0)
			{
				// If the terminator was found, i was stepped past it, so str[i - 1] is that
				// terminator. Anything else means the closing bracket or quote was missing.
				if (startRangeListToken != '#' && str[i - 1] != endRangeListToken) // string started with one of the various starting tokens, but close was missing
				{
					if (throwException)
						throw new BadIndexListStringException("unexpected character '" + str[i - 1] + "'", str, i);
					else
						return false;
				}

				newIndexList = Append(newIndexList, currentRange, parseStartSide, currentNumber, hexDigitCount);
				currentRange.Clear();

				indexList = newIndexList;
				// The position after the closing token, or the string length, so a caller can
				// continue parsing from there.
				newStrOffset = i;
				return true;
			}
			if (throwException)
				throw new BadIndexListStringException("Bad IndexList Syntax: unexpected end of string", str, str.Length - 1);
			return false;

		}



		/// <summary>
		/// Adds one value or range and returns the list to use from then on, which may be a new
		/// IndexListStandard63. Callers must keep the returned reference.
		/// </summary>
		private static IndexList Append(IndexList indexList, LongRangeRecord currentRange, EIndexListFactorySide startSide, long number, int hexCount)
		{

			// A negative end means it was not set. A lone number fills lastValue, and firstValue
			// then copies it, so a single value becomes a one-index range.
			if (currentRange.lastValue < 0)
			{
				currentRange.lastValue = number;
			}
			if (currentRange.firstValue < 0)
			{
				currentRange.firstValue = currentRange.lastValue;
			}
			if (indexList is IndexListStandard63)
			{
				// OverrideLeft appends firstValue..lastValue at the end. Other sides insert
				// lastValue..firstValue at the front, so the string is taken from its right end;
				// e.g. "1,5" inserts 1 and then 5 at the front.
				if (startSide == EIndexListFactorySide.OverrideLeft)
					indexList.AppendRange(currentRange.firstValue, currentRange.lastValue);
				else
					indexList.InsertRangeAtZero(currentRange.lastValue, currentRange.firstValue);
			}
			else if (currentRange.firstValue > int.MaxValue || currentRange.lastValue > int.MaxValue || hexCount > 8)
			{
				indexList = new IndexListStandard63(indexList.AsLongRangeEnumerable());
				if (startSide == EIndexListFactorySide.OverrideLeft)
					indexList.AppendRange(currentRange.firstValue, currentRange.lastValue);
				else
					indexList.InsertRangeAtZero(currentRange.lastValue, currentRange.firstValue);
			}
			else
			{
				// Both ends are known to fit in an int here, so the casts keep their values.
				if (startSide == EIndexListFactorySide.OverrideLeft)
					indexList.AppendRange((int)currentRange.firstValue, (int)currentRange.lastValue);
				else
					indexList.InsertRangeAtZero((int)currentRange.lastValue, (int)currentRange.firstValue);
			}
			return indexList;
		}



		#region legacy range indexList parse that did not handle XLongs
		/// <summary>
		/// Builds only an int-based IndexListStandard, and also accepts relative values. A '+' or
		/// '-' before a number offsets it from the previous concrete number, so "5:+3" gives 5..8.
		/// One after a number makes it an offset from the value that follows, so "3+:10" gives the
		/// range 13:10.
		/// </summary>
		private static IndexList LegacyInitFromString(string strIndices, EIndexListFactorySide startSide)
		{

			IndexListStandard indexList = new IndexListStandard();
			//create a FILO queue
			List<RangeRecord> ranges = new List<RangeRecord>();

			int prevNumber = -1;
			int currentNumber = -1;


			bool hexMode = false;
			char relativeTypeFound = NO_RELATIVE;
			RangeRecord initParseRangeRecord = new RangeRecord();

			for (int i = 0; i < strIndices.Length; i++)
			{
				char c = strIndices[i];

				switch (c)
				{
					case '\t':
						continue;
					case '\n':
						continue;
					case '\r':
						continue;
					case ' ':
						continue;
					case '0':
					case '1':
					case '2':
					case '3':
					case '4':
					case '5':
					case '6':
					case '7':
					case '8':
					case '9':
						//don't really care if the next number overwrrites.  a range "2:4:7" will just pull "7"
						if (currentNumber < 0)
						{
							currentNumber = c - '0';
						}
						else
						{
							//Shifting left by 4 is the same as multiplying by 16
							currentNumber = c - '0' + ((hexMode == false) ? currentNumber * 10 : currentNumber << 4);
						}
						break;
					case 'X':
					case 'x':
						// The leading 0 stays in currentNumber, and shifting 0 left leaves it 0,
						// so the first hex digit still starts from zero.
						if (currentNumber == 0)
						{
							hexMode = true;
						}
						else
						{
							throw new BadIndexListStringException("'" + c + "' used without 0", strIndices, i);
						}
						break;

					case 'a':
					case 'b':
					case 'c':
					case 'd':
					case 'e':
					case 'f':
						if (hexMode)
						{
							currentNumber = c - 'a' + 10 + (currentNumber << 4);
						}
						else
						{
							throw new BadIndexListStringException("'" + c + "' used outside hex number", strIndices, i);
						}
						break;
					case 'A':
					case 'B':
					case 'C':
					case 'D':
					case 'E':
					case 'F':
						if (hexMode)
						{
							currentNumber = c - 'A' + 10 + (currentNumber << 4);
						}
						else
						{
							throw new BadIndexListStringException("'" + c + "' used outside hex number", strIndices, i);
						}
						break;
					case ',':
						if (currentNumber >= 0)
						{
							if (relativeTypeFound != NO_RELATIVE)
							{
								if (prevNumber < 0)
								{
									throw new BadIndexListStringException("preceding relative operator '" + c + "' found with no previous concrete number", strIndices, i);
								}
								else
								{
									currentNumber = Resolve(prevNumber, relativeTypeFound, currentNumber);
									relativeTypeFound = NO_RELATIVE;
								}
							}
							if (initParseRangeRecord.lastValue < 0)
							{
								initParseRangeRecord.lastValue = currentNumber;
								initParseRangeRecord.lastSucceedingRelativeOperator = NO_RELATIVE;
							}
							if (initParseRangeRecord.firstValue < 0)
							{
								initParseRangeRecord.firstValue = initParseRangeRecord.lastValue;
								initParseRangeRecord.firstSucceedingRelativeOperator = initParseRangeRecord.lastSucceedingRelativeOperator;
							}
							// Only once this entry has a concrete last end can the parked entries
							// be resolved. Each is resolved against the value resolved just before
							// it, working leftwards through the string.
							if (initParseRangeRecord.lastSucceedingRelativeOperator == NO_RELATIVE)
							{
								int lastValue = initParseRangeRecord.lastValue;
								if (initParseRangeRecord.firstSucceedingRelativeOperator != NO_RELATIVE)
								{
									lastValue = initParseRangeRecord.firstValue = Resolve(lastValue, initParseRangeRecord.firstSucceedingRelativeOperator, initParseRangeRecord.firstValue);
								}
								//add this range as well as it precedents to the master list
								if (ranges.Count > 0)
								{
									//these are not of much use because no succeeding range was found to define the range that
									//does use them.  still resolve any internal relative operator references
									for (int ii = 0; ii < ranges.Count; ii++)
									{
										if (ranges[ii].lastSucceedingRelativeOperator != NO_RELATIVE)
										{
											lastValue = ranges[ii].lastValue = Resolve(lastValue, ranges[ii].lastSucceedingRelativeOperator, ranges[ii].lastValue);
										}
										if (ranges[ii].firstSucceedingRelativeOperator != NO_RELATIVE)
										{
											lastValue = ranges[ii].firstValue = Resolve(lastValue, ranges[ii].firstSucceedingRelativeOperator, ranges[ii].firstValue);
										}
									}
									//Append the last range first so it gets overridden by ranges violating the back range!
									for (int ii = ranges.Count - 1; ii >= 0; ii--)
									{
										if (startSide == EIndexListFactorySide.OverrideLeft)
										{
											indexList.AppendRange(ranges[ii].firstValue, ranges[ii].lastValue);
										}
										else
										{
											indexList.InsertRangeAtZero(ranges[ii].lastValue, ranges[ii].firstValue);
										}
									}
									ranges.Clear();
								}
							}
							if (startSide == EIndexListFactorySide.OverrideLeft)
							{
								indexList.AppendRange(initParseRangeRecord.firstValue, initParseRangeRecord.lastValue);
							}
							else
							{
								indexList.InsertRangeAtZero(initParseRangeRecord.lastValue, initParseRangeRecord.firstValue);
							}
							initParseRangeRecord.Clear();
							// The resolved value becomes the base for a following leading
							// operator, so "5,+2" gives 5 then 7.
							prevNumber = currentNumber;
							currentNumber = -1;
							hexMode = false;
						}
						else
						{
							// A comma right after a trailing operator parks the entry until a
							// concrete value arrives. Inserting at index 0 keeps the nearest
							// pending entry first, e.g. "2+,10" resolves the parked entry to 12.
							if (initParseRangeRecord.lastSucceedingRelativeOperator != NO_RELATIVE)
							{
								ranges.Insert(0, initParseRangeRecord);
								initParseRangeRecord = new RangeRecord();
							}
							else if (initParseRangeRecord.firstSucceedingRelativeOperator != NO_RELATIVE)
							{
								// A lone "n+" or "n-" becomes a one-index range. Its lastValue
								// carries the offset and firstValue is 0 with '+', so both ends
								// resolve to the same value.
								initParseRangeRecord.lastValue = initParseRangeRecord.firstValue;
								initParseRangeRecord.lastSucceedingRelativeOperator = initParseRangeRecord.firstSucceedingRelativeOperator;
								initParseRangeRecord.firstValue = 0;
								initParseRangeRecord.firstSucceedingRelativeOperator = '+';
								ranges.Insert(0, initParseRangeRecord);
								initParseRangeRecord = new RangeRecord();
							}
							else
							{
								throw new BadIndexListStringException("unexpected comma", strIndices, i);
							}
						}
						break;
					case ':':
						if (currentNumber >= 0)
						{
							if (relativeTypeFound != NO_RELATIVE)
							{
								//lack of specific check for prevNumber allows 0+1,4 to be ok
								if (prevNumber < 0)
								{
									throw new BadIndexListStringException("preceding relative operator '" + c + "' found with no previous concrete number", strIndices, i);
								}
								else
								{
									currentNumber = Resolve(prevNumber, relativeTypeFound, currentNumber);
									relativeTypeFound = NO_RELATIVE;
								}
							}
							else if (ranges.Count > 0)
							{
								// With no leading operator, the number before the colon is the
								// concrete value that resolves the parked entries.
								int lastValue = currentNumber;
								for (int ii = 0; ii < ranges.Count; ii++)
								{
									if (ranges[ii].lastSucceedingRelativeOperator != NO_RELATIVE)
									{
										lastValue = ranges[ii].lastValue = Resolve(lastValue, ranges[ii].lastSucceedingRelativeOperator, ranges[ii].lastValue);
									}
									if (ranges[ii].firstSucceedingRelativeOperator != NO_RELATIVE)
									{
										lastValue = ranges[ii].firstValue = Resolve(lastValue, ranges[ii].firstSucceedingRelativeOperator, ranges[ii].firstValue);
									}
								}
								//Append the last range first so it gets overridden by ranges violating the back range!
								for (int ii = ranges.Count - 1; ii >= 0; ii--)
								{
									if (startSide == EIndexListFactorySide.OverrideLeft)
									{
										indexList.AppendRange(ranges[ii].firstValue, ranges[ii].lastValue);
									}
									else
									{
										indexList.InsertRangeAtZero(ranges[ii].lastValue, ranges[ii].firstValue);
									}
								}
								ranges.Clear();
							}
							prevNumber = currentNumber;
							initParseRangeRecord.firstValue = currentNumber;
							currentNumber = -1;
							hexMode = false;
						}
						//this test just makes sure that either some single number represents that range, or this is the lower range
						else if (initParseRangeRecord.firstSucceedingRelativeOperator == NO_RELATIVE)
						{
							throw new BadIndexListStringException("unexpected colon", strIndices, i);
						}
						break;
					case '+':
					case '-':
						if (currentNumber >= 0)
						{
							if (relativeTypeFound != NO_RELATIVE)
							{
								throw new BadIndexListStringException("unexpected '" + c + "' found.  Number already has a preceding relative operator", strIndices, i);
							}
							// A trailing operator attaches to the first end if it is unset,
							// otherwise to the last end.
							if (initParseRangeRecord.firstValue < 0)
							{
								initParseRangeRecord.firstValue = currentNumber;
								initParseRangeRecord.firstSucceedingRelativeOperator = c;
							}
							else
							{
								initParseRangeRecord.lastValue = currentNumber;
								initParseRangeRecord.lastSucceedingRelativeOperator = c;
							}
							prevNumber = -1; //null out prev number with a new relative operator change
							currentNumber = -1;
							hexMode = false;
						}
						else
						{
							// A leading operator needs a concrete number before it. prevNumber is
							// -1 at the start and after any trailing operator.
							if (prevNumber == -1)
							{
								throw new BadIndexListStringException("unexpected '" + c + "'", strIndices, i);
							}
							else
							{
								relativeTypeFound = c;
							}
						}
						break;
					default:
						throw new BadIndexListStringException("unexpected character '" + c + "'", strIndices, i);
				}

			}

			// Finishes the final entry with the same steps as the comma case. A string ending in a
			// separator or an operator has no number and fails.
			if (currentNumber >= 0)
			{
				if (relativeTypeFound != NO_RELATIVE)
				{
					if (prevNumber < 0)
					{
						throw new BadIndexListStringException("preceding relative operator '" + relativeTypeFound + "' found with no previous concrete number", strIndices, strIndices.Length - 1);
					}
					else
					{
						currentNumber = Resolve(prevNumber, relativeTypeFound, currentNumber);
						relativeTypeFound = NO_RELATIVE;
					}
				}
				if (initParseRangeRecord.lastValue < 0)
				{
					initParseRangeRecord.lastValue = currentNumber;
					initParseRangeRecord.lastSucceedingRelativeOperator = NO_RELATIVE;
				}
				if (initParseRangeRecord.firstValue < 0)
				{
					initParseRangeRecord.firstValue = initParseRangeRecord.lastValue;
					initParseRangeRecord.firstSucceedingRelativeOperator = initParseRangeRecord.lastSucceedingRelativeOperator;
				}
				if (initParseRangeRecord.lastSucceedingRelativeOperator == NO_RELATIVE)
				{
					int lastValue = initParseRangeRecord.lastValue;
					if (initParseRangeRecord.firstSucceedingRelativeOperator != NO_RELATIVE)
					{
						lastValue = initParseRangeRecord.firstValue = Resolve(lastValue, initParseRangeRecord.firstSucceedingRelativeOperator, initParseRangeRecord.firstValue);
					}
					//add this range as well as it precedents to the master list
					if (ranges.Count > 0)
					{
						//these are not of much use because no succeeding range was found to define the range that
						//does use them.  still resolve any internal relative operator references
						for (int ii = 0; ii < ranges.Count; ii++)
						{
							if (ranges[ii].lastSucceedingRelativeOperator != NO_RELATIVE)
							{
								lastValue = ranges[ii].lastValue = Resolve(lastValue, ranges[ii].lastSucceedingRelativeOperator, ranges[ii].lastValue);
							}
							if (ranges[ii].firstSucceedingRelativeOperator != NO_RELATIVE)
							{
								lastValue = ranges[ii].firstValue = Resolve(lastValue, ranges[ii].firstSucceedingRelativeOperator, ranges[ii].firstValue);
							}
						}
						//Append the last range first so it gets overridden by ranges violating the back range!
						for (int ii = ranges.Count - 1; ii >= 0; ii--)
						{
							if (startSide == EIndexListFactorySide.OverrideLeft)
							{
								indexList.AppendRange(ranges[ii].firstValue, ranges[ii].lastValue);
							}
							else
							{
								indexList.InsertRangeAtZero(ranges[ii].lastValue, ranges[ii].firstValue);
							}
						}
						ranges.Clear();
					}
				}
				if (startSide == EIndexListFactorySide.OverrideLeft)
				{
					indexList.AppendRange(initParseRangeRecord.firstValue, initParseRangeRecord.lastValue);
				}
				else
				{
					indexList.InsertRangeAtZero(initParseRangeRecord.lastValue, initParseRangeRecord.firstValue);
				}
				initParseRangeRecord.Clear();
				prevNumber = currentNumber;
				currentNumber = -1;
				hexMode = false;
			}
			else
			{
				throw new BadIndexListStringException("Bad IndexList Syntax: unexpected end of string", strIndices, strIndices.Length - 1);
			}


			return indexList;
		}
		/// <summary>
		/// "+" adds right to left and "-" subtracts it, e.g. Resolve(10, '-', 3) is 7.
		/// </summary>
		private static int Resolve(int left, char op, int right)
		{
			if (op == '+')
			{
				return left + right;
			}
			else if (op == '-')
			{
				return left - right;
			}
			else
			{
				throw new Exception("Internal Error: Bad relative sign '" + op + "' got through to inner functions");
			}
		}
		#endregion
		#endregion

	}
}
