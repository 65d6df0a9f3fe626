/*
 * Keeps the quiz's question bank for the current language in memory and serves it by index or by
 * random draw. The constructor allocates the index lists and then calls LoadQuestions.
 * LoadQuestions reads the language's XML asset from Resources, parses each Question element into
 * mQuestions, and rebuilds a check string from sampled characters to compare with the file's
 * Random element; in the editor it first regenerates every language file if any is missing.
 * QuestionPrecalculations then rebuilds the index lists by difficulty, by subject and by both, and
 * AddQuestions draws from those lists without repeats. The loaders and writers share mQuestions
 * and crcCode, so each one resets crcCode before sampling, and the index lists match only the
 * latest load. The string helpers turn sub and sup markup into Unicode digits and strip other
 * markup.
 */
using System.Collections.Generic;
using System.Xml;
using System;
using UnityEngine;
using System.IO;
using System.Linq;
using System.Security.Cryptography;


/// <summary>
/// The constructor loads and indexes the whole question file before it returns, so whatever creates
/// the instance pays that cost up front. AddQuestionsFromList reaches the questions through
/// Singleton&lt;QuestionManager&gt;.GetInstance() rather than through this instance directly.
/// </summary>
public class QuestionManager : Singleton<QuestionManager>
{
    /*
	.:: STATIC CONSTANTS ::.
	*/
    private const int MAXIMUM_QUESTION_NUMBER = 1500;
    /// <summary>
    /// Both language loops start at LANGUAGE_ID_ENGLISH and stop once the enum's int value reaches
    /// this count, so which languages they visit depends on the numeric order of
    /// ConfigurationManager.LanguageID.
    /// </summary>
    private const int LANGUAGE_COUNT = 7;

    //VARIABLES
    private List<Question> mQuestions;
    /// <summary>
    /// Built one character at a time by addToCRC while a file is read or written, and reset to
    /// empty at the start of each load and each write. It holds sampled characters rather than a
    /// computed checksum.
    /// </summary>
    private string crcCode;
    /// <summary>
    /// Holds the text of the last Random element read. The loaders do not reset it, so a file
    /// without that element is compared against the value left by an earlier read.
    /// </summary>
    private string xmlcrcCode;

    /// <summary>
    /// Holds every position 0..Count-1 of mQuestions and is used when neither a difficulty nor a
    /// subject is requested; QuestionPrecalculations rebuilds it.
    /// </summary>
    private List<int> mQuestionIndexes;
    /// <summary>
    /// A question whose difficulty casts to an int outside the outer list's range is left out of
    /// these lists but still appears in mQuestionIndexes.
    /// </summary>
    private List<List<int>> mQuestionIndexesForDifficultyLevels;    //Primera lista, ordenada segun los index de DifficultyLevel. Segunda lista (por cada  difficultyLevel)= indexes de las preguntas existentes en mQuestions, para cada DifficultyLevel
    /// <summary>
    /// Indexed by (int)Subject; each inner list holds positions in mQuestions of that subject
    /// across all difficulty levels, and subjects out of range are skipped.
    /// </summary>
    private List<List<int>> mQuestionIndexesForSubjects;    //Primera lista = cada subject en el índice. Segunda lista (por cada Subject) = indexes de las preguntas existentes en mQuestions para cada DifficultyLevel
    /// <summary>
    /// Indexed as [(int)difficulty][(int)subject], so with D difficulty slots and S subject slots
    /// there are D*S inner lists, each filled only with questions matching both values.
    /// </summary>
    private List<List<List<int>>> mQuestionIndexesForSubjectsAndDifficulties;   //Primera lista = cada difficultyLEvel en el índice. Segunda lista (por cada difficultyLevel)= lista con cada Subject en el índice, lista que contiene a su vez (por cada Subject) una lista de los indices de las preguntas existentes en mQuestions
    /// <summary>
    /// Every list must exist before LoadQuestions runs, because QuestionPrecalculations clears and
    /// refills the inner lists in place and never creates them.
    /// </summary>
    public QuestionManager()
    {
        //for the default size of the list of questions, take into account nuber of difficulty levels and magnitudes
        mQuestions = new List<Question>(MAXIMUM_QUESTION_NUMBER);
        mQuestionIndexes = new List<int>(MAXIMUM_QUESTION_NUMBER);


        // The outer list gets one inner list per value below DIFFICULTY_LEVELS; that
        // count is what makes the range checks in QuestionPrecalculations work.
        mQuestionIndexesForDifficultyLevels = new List<List<int>>((int)Question.DifficultyLevel.DIFFICULTY_LEVELS);
        for (int i = 0; i < (int)Question.DifficultyLevel.DIFFICULTY_LEVELS; i++)
        {
            mQuestionIndexesForDifficultyLevels.Add(new List<int>(MAXIMUM_QUESTION_NUMBER));
        }

        // One inner list per value below SUBJECTS, in enum order, so a subject's int
        // value is its slot here.
        mQuestionIndexesForSubjects = new List<List<int>>((int)Question.Subject.SUBJECTS);
        for (int i = 0; i < (int)Question.Subject.SUBJECTS; i++)
        {
            mQuestionIndexesForSubjects.Add(new List<int>(MAXIMUM_QUESTION_NUMBER));
        }

        // The nested loops pre-create every difficulty/subject pair, so AddQuestions can index
        // [difficulty][subject] directly for any in-range pair without a null check.
        mQuestionIndexesForSubjectsAndDifficulties = new List<List<List<int>>>((int)Question.DifficultyLevel.DIFFICULTY_LEVELS);
        for (int i = 0; i < (int)Question.DifficultyLevel.DIFFICULTY_LEVELS; i++)
        {
            mQuestionIndexesForSubjectsAndDifficulties.Add(new List<List<int>>((int)Question.Subject.SUBJECTS));
            for (int j = 0; j < (int)Question.Subject.SUBJECTS; j++)
            {
                // Each of the D*S inner lists reserves MAXIMUM_QUESTION_NUMBER slots up front,
                // even though most pairs hold far fewer questions.
                mQuestionIndexesForSubjectsAndDifficulties[i].Add(new List<int>(MAXIMUM_QUESTION_NUMBER));
            }
        }

        // Runs last, once all index lists exist, so the instance is fully loaded and indexed when
        // construction ends.
        LoadQuestions();
    }

    /// <summary>
    /// Returns the question at that position. An index at or past Count wraps with modulo and logs
    /// an error; with 1200 questions, index 1205 returns question 5. A negative index passes the
    /// first test and reaches the indexer, which throws, and an empty list makes the modulo divide
    /// by zero.
    /// </summary>
    public Question GetQuestion(int index)
    {
        if (index < mQuestions.Count)
        {
            return mQuestions[index];
        }
        else // In case the translated questions list is smaller than English (should not happen)
        {
            Debug.LogErrorFormat("Invalid question index!! {0} out of {1}. Maybe a different language from English or Spanish has a different amount of questions", index, mQuestions.Count);
            return mQuestions[index % mQuestions.Count];
        }
    }

	/// <summary>
	/// Gives the number of questions loaded for the current language, which is also the exclusive
	/// upper bound for GetQuestion without wrapping.
	/// </summary>
	public int GetQuestionCount()
    {
        return mQuestions.Count;
    }

    /// <summary>
    /// Maps a question's CommonID to its position in mQuestions. It first checks whether the
    /// question at that same position carries the ID, which is the usual layout, and otherwise
    /// scans from the start. The first match wins, and a negative ID or no match returns -1 after
    /// logging.
    /// </summary>
    public int GetQuestionIndexWithCommonIndex(int questionCommonIndex)
    {
        if (questionCommonIndex >= 0)
        {
            // The bounds check comes first so a CommonID larger than the list falls through to the
            // scan instead of throwing.
            if (questionCommonIndex < mQuestions.Count && mQuestions[questionCommonIndex].GetQuestionCommonID() == questionCommonIndex)
            {
                return questionCommonIndex; //first match
            }

            for (int i = 0; i < mQuestions.Count; i++)
            {
                if (mQuestions[i].GetQuestionCommonID() == questionCommonIndex)
                {
                    return i;   //second match
                }
            }
        }
        Debug.LogError("Question with commonIndex: " + questionCommonIndex.ToString() + "not found");
        return -1;
    }

    //If no DifficultyLevel neither SubEject is chosen, questions from all sources will be used. If a value is introduced, only questions of that combination will be used
    internal void AddQuestions(ref List<int> questionIndexes, int numberOfQuestions, Question.DifficultyLevel difficultyLevel = Question.DifficultyLevel.DIFFICULTY_LEVEL_NONE, Question.Subject subject = Question.Subject.SUBJECT_NONE, Question.Subject subjectExcluded = Question.Subject.SUBJECT_NONE)
    {
        if (numberOfQuestions > 0)
        {
            // Neither filter set: draw from every loaded question.
            if (difficultyLevel == Question.DifficultyLevel.DIFFICULTY_LEVEL_NONE && subject == Question.Subject.SUBJECT_NONE)
            {
                Debug.Log("Adding questions from every subject and difficulty level...");
                AddQuestionsFromList(ref questionIndexes, numberOfQuestions, mQuestionIndexes, subjectExcluded);
            }
            else if (difficultyLevel != Question.DifficultyLevel.DIFFICULTY_LEVEL_NONE && subject != Question.Subject.SUBJECT_NONE)
            {
                Debug.LogFormat("Adding questions from specific subject ({0}) and specific difficulty level ({1})...", subject, difficultyLevel);
                AddQuestionsFromList(ref questionIndexes, numberOfQuestions, mQuestionIndexesForSubjectsAndDifficulties[(int)difficultyLevel][(int)subject], subjectExcluded);
            }
            else if (difficultyLevel != Question.DifficultyLevel.DIFFICULTY_LEVEL_NONE && subject == Question.Subject.SUBJECT_NONE)
            {
                Debug.LogFormat("Adding questions from specific difficulty level ({0})...", difficultyLevel);
                AddQuestionsFromList(ref questionIndexes, numberOfQuestions, mQuestionIndexesForDifficultyLevels[(int)difficultyLevel], subjectExcluded);
            }
            else if (difficultyLevel == Question.DifficultyLevel.DIFFICULTY_LEVEL_NONE && subject != Question.Subject.SUBJECT_NONE)
            {
                Debug.LogFormat("Adding questions from specific subject ({0})...", subject);
                AddQuestionsFromList(ref questionIndexes, numberOfQuestions, mQuestionIndexesForSubjects[(int)subject], subjectExcluded);
            }
            else
            {
                Debug.LogError("Unexpected case, make sure every condition is valid");
            }
        }
    }

    /// <summary>
    /// Fills each requested slot by rejection sampling: it picks a random entry of the source list
    /// and keeps it only if it is not already in questionIndexes and its subject is not the
    /// excluded one. The counter restarts for each slot, and a slot gives up after
    /// numberOfQuestions * 10000 rejected draws. With a pool of 3 and a request for 5, three
    /// positions are added and the last two slots each spend 50000 draws before ending empty.
    /// </summary>
    private void AddQuestionsFromList(ref List<int> questionIndexes, int numberOfQuestions, List<int> questionIndexListToUse, Question.Subject subjectExcluded = Question.Subject.SUBJECT_NONE)
    {
        for (int i = 0; i < numberOfQuestions; i++)
        {
            bool added = false;
            int count = 0;
            int currentIndex = -1;
            // The Count > 0 test stops an empty source list from reaching Random.Range with an
            // empty range.
            while (!added && questionIndexListToUse.Count > 0 && count < numberOfQuestions * 10000)
            {//add numberOfQuestions or the ones possible
                // UnityEngine.Random.Range with int arguments excludes the upper bound, so the
                // pick is always a valid position in the source list.
                currentIndex = questionIndexListToUse[UnityEngine.Random.Range(0, questionIndexListToUse.Count)];
                // Contains is a linear search over everything already chosen, and the
                // excluded-subject test goes through GetQuestion, so it uses that method's
                // wrap-around rule.
                if (!questionIndexes.Contains(currentIndex) && Singleton<QuestionManager>.GetInstance().GetQuestion(currentIndex).GetSubject() != subjectExcluded)
                {

                    added = true;
                    questionIndexes.Add(currentIndex);
                }
                else count++;
            }
        }
    }

    /// <summary>
    /// Turns a language ID into the Resources path without extension, which is the form
    /// Resources.Load expects, and into the short code the writers switch on. IDs not listed leave
    /// both outputs as initialised.
    /// </summary>
    public void GetFileNameAndLang(ConfigurationManager.LanguageID languageID, out string fileName, out string lang)
    {
        fileName = "";
        lang = "";

        switch (languageID)
        {
            case ConfigurationManager.LanguageID.LANGUAGE_ID_SPANISH:
                fileName = "XML/QuestionsEs";
                lang = "es";
                break;

            case ConfigurationManager.LanguageID.LANGUAGE_ID_ENGLISH:
                fileName = "XML/QuestionsEn";
                lang = "en";
                break;

            case ConfigurationManager.LanguageID.LANGUAGE_ID_FRENCH:
                fileName = "XML/QuestionsFr";
                lang = "fr";
                break;

            case ConfigurationManager.LanguageID.LANGUAGE_ID_ARAGONESE:
                fileName = "XML/QuestionsAr";
                lang = "ar";
                break;

            case ConfigurationManager.LanguageID.LANGUAGE_ID_BASQUE:
                fileName = "XML/QuestionsEu";
                lang = "eu";
                break;

            case ConfigurationManager.LanguageID.LANGUAGE_ID_GALICIAN:
                fileName = "XML/QuestionsGa";
                lang = "ga";
                break;

            case ConfigurationManager.LanguageID.LANGUAGE_ID_GERMAN:
                fileName = "XML/QuestionsDe";
                lang = "de";
                break;
        }

    }

    //Checks that every localized question file exists in Resources
    private bool AreAllQuestionFilesAvailable()
    {
        for (ConfigurationManager.LanguageID languageID = ConfigurationManager.LanguageID.LANGUAGE_ID_ENGLISH; (int)languageID < LANGUAGE_COUNT; languageID++)
        {
            string fileName = "";
            string lang = "";
            GetFileNameAndLang(languageID, out fileName, out lang);
            if (Resources.Load(fileName, typeof(TextAsset)) == null)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Calls LoadQuestionFromFile for the shared source file and then writes whatever mQuestions
    /// holds at that point into this language's Resources file. The debug count therefore reports
    /// mQuestions after that call.
    /// </summary>
    private void GenerateQuestionFileForEditor(ConfigurationManager.LanguageID languageID)
    {
        string fileName = "";
        string lang = "";
        GetFileNameAndLang(languageID, out fileName, out lang);
        LoadQuestionFromFile("Questions.xml", lang);
        WriteQuestionsXMLFromArrayForEditor(mQuestions, lang);
        Debug.LogFormat("{0} questions generated for language '{1}' from Questions.xml", mQuestions.Count, lang);
    }

    //The selected language is generated last, so its questions stay loaded
    private void GenerateAllQuestionFilesForEditor(ConfigurationManager.LanguageID selectedLanguageID)
    {
        Debug.Log("At least one localized question file is missing. Regenerating every language from Questions.xml...");
        for (ConfigurationManager.LanguageID languageID = ConfigurationManager.LanguageID.LANGUAGE_ID_ENGLISH; (int)languageID < LANGUAGE_COUNT; languageID++)
        {
            if (languageID != selectedLanguageID)
            {
                GenerateQuestionFileForEditor(languageID);
            }
        }
        GenerateQuestionFileForEditor(selectedLanguageID);
        Debug.Log("Every localized question file was generated from Questions.xml");
    }

    //Loads Question data from XML
    //questions has to be a fixed size list of MAXIMUM_QUESTION_NUMBER size
    public void LoadQuestions()
    {
        string fileName;
        string lang;
        ConfigurationManager.LanguageID languageID = Singleton<ConfigurationManager>.GetInstance().GetLanguageID();

        GetFileNameAndLang(languageID, out fileName, out lang);




        try
        {
            Debug.Log("Trying to read our XML");
            bool questionFilesGenerated = false;
            // The missing-file check is made only on the editor platform; elsewhere the bundled
            // asset is used as it is.
            if (Singleton<ConfigurationManager>.GetInstance().IsCurrentPlatformEditor() && !AreAllQuestionFilesAvailable())
            {
                GenerateAllQuestionFilesForEditor(languageID);
                questionFilesGenerated = true;
            }

            if (!questionFilesGenerated)
            {
                // Resources.Load returns null for a missing asset, and casting null to TextAsset
                // is allowed, so the null test below handles the missing case.
                TextAsset xmlFiles = (TextAsset)Resources.Load(fileName, typeof(TextAsset));

                if (xmlFiles != null)
                {
                    Debug.Log("Questions" + lang + " Exists");
                    LoadQuestionsXMLForEditor(xmlFiles);

                    Debug.Log(mQuestions.Count.ToString() + " questions loaded from own XML file");
                }
                else
                {
                    // No load and no clear happen here, so mQuestions keeps its previous contents;
                    // on the first construction it stays empty.
                    Debug.Log("NO QUESTION WRITING ON FINAL RELEASE!!");
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError("There was an error loading XML file" + e);

        }

        // Only logs; the list is never trimmed.
        CheckQuestionListSize();

        // Must follow the load so the filtered index lists refer to the questions just read.
        QuestionPrecalculations();
    }


    //Load questions from an XML file stored in Resources
    private void LoadQuestionsXMLForEditor(TextAsset xmlData)
    {
        string question = "";
        List<string> answers = new List<string>(4);

        string shortexplanation = "";
        string longexplanation = "";
        string author = "";
        string center = "";
        string image = "";
        Question.DifficultyLevel difficulty = Question.DifficultyLevel.DIFFICULTY_LEVEL_NONE;
        Question.Subject theme = Question.Subject.SUBJECT_NONE;
        int commonIndex = 0;
        try
        {
            // Clearing here means a reload replaces the previous language's questions instead of
            // appending to them.
            mQuestions.Clear();
            crcCode = "";

            XmlReaderSettings settings = new XmlReaderSettings();

            using (XmlReader reader = XmlReader.Create(new StringReader(xmlData.text), settings))
            {
                if (reader != null)
                {
                    int codeGeneratorIndex = 1;

                    while (reader.Read())
                    {
                        // An end tag carries no attributes, so this matches only the opening
                        // Question element and each question is read once.
                        if (reader.Name == "Question" && reader.HasAttributes)
                        {
                            question = reader.GetAttribute("Wording");
                            // A null or empty wording makes this line throw; the catch below then
                            // keeps the questions parsed so far and skips the checksum comparison.
                            addToCRC(question[codeGeneratorIndex % question.Length]);
                            // Exactly four answers, Answer0 to Answer3, are read; the writers
                            // sample each answer they write, so the two checks only agree when
                            // every question has four answers.
                            for (int i = 0; i < 4; i++)
                            {
                                int innerIndex = codeGeneratorIndex + (i + 1);
                                answers.Add(reader.GetAttribute("Answer" + i.ToString()));
                                addToCRC(answers[i][innerIndex % answers[i].Length]);
                            }
                            shortexplanation = reader.GetAttribute("ShortExplanation");
                            longexplanation = reader.GetAttribute("LongExplanation");
                            // Theme and DifficultyLevel must be the exact enum names the writers
                            // produce with ToString(); anything else maps to the NONE values and
                            // logs an error.
                            theme = GetSubjectFromTheme(reader.GetAttribute("Theme"));
                            difficulty = GetDifficultyLevel(reader.GetAttribute("DifficultyLevel"));

                            author = reader.GetAttribute("Author");
                            center = reader.GetAttribute("Center");
                            image = reader.GetAttribute("Image");
                            // A missing or non-numeric CommonID leaves commonIndex at 0, because
                            // TryParse sets its output to 0 when it fails.
                            Int32.TryParse(reader.GetAttribute("CommonID"), out commonIndex);

                            mQuestions.Add(new Question(question, answers, shortexplanation, longexplanation, author, center, image, difficulty, theme, commonIndex));
                            // The same answers list instance goes to every Question constructor
                            // and is cleared right after each one and reused for the next
                            // question.
                            answers.Clear();
                            codeGeneratorIndex++;
                        }
                        else if (reader.Name == "Random")
                        {
                            Debug.Log("WE HAVE CRC");
                            // ReadString returns the text content of the Random element, which the
                            // writers fill with their own crcCode.
                            xmlcrcCode = reader.ReadString();
                            Debug.Log("FILE CRC CODE ---------------- " + xmlcrcCode);
                        }
                    }

                    Debug.Log("READER GENERATED CRC CODE ---------------- " + crcCode);
                    // A mismatch is only logged; the questions already loaded are kept and used.
                    if (crcCode == xmlcrcCode) Debug.Log("CODES ARE EQUAL");
                    else
                    {
                        Debug.Log("ERROR, REWRITE FILE");
                        Debug.LogFormat("{0}", crcCode);
                        Debug.LogFormat("{0}", xmlcrcCode);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("There was an error loading XML file" + ex);
        }
    }


    //Load questions from common XML file
    private void LoadQuestionsXML(string lang)
    {
        string question = "";
        List<string> answers = new List<string>(4);

        string shortexplanation = "";
        string longexplanation = "";
        string author = "";
        string center = "";
        string image = "";
        Question.DifficultyLevel difficulty = Question.DifficultyLevel.DIFFICULTY_LEVEL_NONE;
        Question.Subject theme = Question.Subject.SUBJECT_NONE;
        string path = "XML/Questions" + lang + ".xml";
        int commonIndex = 0;
        try
        {
            mQuestions.Clear();
            crcCode = "";


            XmlReaderSettings settings = new XmlReaderSettings();

            // Path.Combine joins persistentDataPath with the relative "XML/Questions<lang>.xml"
            // path built above.
            using (XmlReader reader = XmlReader.Create(Path.Combine(Application.persistentDataPath, path), settings))
            {
                if (reader != null)
                {
                    Debug.Log("XML READER IS NOT NULL");

                    int codeGeneratorIndex = 1;//Esta variable puede repetirse y todas las ejecuciones daran el mismo resultado

                    while (reader.Read())
                    {
                        if (reader.Name == "Question" && reader.HasAttributes)
                        {
                            question = reader.GetAttribute("Wording");
                            addToCRC(question[codeGeneratorIndex % question.Length]);
                            for (int i = 0; i < 4; i++)
                            {
                                int innerIndex = codeGeneratorIndex + (i + 1);
                                answers.Add(reader.GetAttribute("Answer" + i.ToString()));
                                addToCRC(answers[i][innerIndex % answers[i].Length]);
                            }
                            shortexplanation = reader.GetAttribute("ShortExplanation");
										 longexplanation = reader.GetAttribute("LongExplanation");
                            string themeString = reader.GetAttribute("Theme");
                            theme = GetSubjectFromTheme(themeString);					
                            string difficultyString = reader.GetAttribute("DifficultyLevel");
                            difficulty = GetDifficultyLevel(difficultyString);

                            author = reader.GetAttribute("Author");
                            center = reader.GetAttribute("Center");
                            image = reader.GetAttribute("Image");
                            Int32.TryParse(reader.GetAttribute("CommonID"), out commonIndex);

                            mQuestions.Add(new Question(question, answers, shortexplanation, longexplanation, author, center, image, difficulty, theme, commonIndex));
                            answers.Clear();
							  codeGeneratorIndex++;
                        }
                        else if (reader.Name == "Random")
                        {
                            Debug.Log("WE HAVE CRC");
                            xmlcrcCode = reader.ReadString();
                            Debug.Log("FILE CRC CODE ---------------- " + xmlcrcCode);
                        }

                    }

                    // The comparison is skipped when no question was read, since crcCode is then
                    // still empty.
                    if (crcCode != "")
                    {
                        Debug.Log("READER GENERATED CRC CODE ---------------- " + crcCode);
                        if (crcCode == xmlcrcCode) Debug.Log("CODES ARE EQUAL");
                        else
                        {
                            Debug.Log("ERROR, REWRITE FILE");
                        }
                    }


                }


            }
        }
        catch (Exception ex)
        {
            Debug.LogError("There was an error loading XML file" + ex);

            // Exceptions thrown by the writer called below are not caught here and propagate to
            // the caller.
            Debug.Log("File not found, creating");
            LoadQuestionFromFile("Questions.xml", lang);
            WriteQuestionsXMLFromArray(mQuestions, lang);

            Debug.Log("------------------------------------------ CODE WAS CREATED");
            Debug.Log("------------------------------------------ CODE " + crcCode);
        }
    }

    //Writes the questions into the project's Resources folder
    private void WriteQuestionsXMLFromArrayForEditor(List<Question> questions, string language)
    {
        string path = "";
        switch (language)
        {
            case "en":
                path = "XML/QuestionsEn.xml";
                break;
            case "es":
                path = "XML/QuestionsEs.xml";
                break;
            case "fr":
                path = "XML/QuestionsFr.xml";
                break;
            case "ar":
                path = "XML/QuestionsAr.xml";
                break;
            case "eu":
                path = "XML/QuestionsEu.xml";
                break;
            case "ga":
                path = "XML/QuestionsGa.xml";
                break;
            case "de":
                path = "XML/QuestionsDe.xml";
                break;
        }

        // Reset before sampling, because crcCode is shared with the loaders and would otherwise
        // carry characters from the last read.
        crcCode = "";

        XmlWriterSettings settings = new XmlWriterSettings();
        settings.Indent = true;
        settings.NewLineOnAttributes = true;

        // Application.dataPath plus "/Resources/" plus path yields the file that Resources.Load
        // finds under the extension-less name from GetFileNameAndLang.
        using (XmlWriter writer = XmlWriter.Create(Application.dataPath + "/Resources/" + path, settings))
        {
            int questionID = 0;
            int codeGeneratorIndex = 1;

            writer.WriteStartDocument();
            writer.WriteStartElement("Questions");

            try
            {
                foreach (Question question in questions)
                {
                    writer.WriteStartElement("Question");
                    // ID is the position in this file. The loaders ignore it and keep CommonID as
                    // the cross-language key.
                    writer.WriteAttributeString("ID", questionID.ToString());
                    writer.WriteAttributeString("CommonID", question.GetQuestionCommonID().ToString());
                    writer.WriteAttributeString("Wording", question.GetQuestion());
                    string innerString = question.GetQuestion();
                    // The same index rules as the loaders: the wording at n % length, with n
                    // counted from 1 in step with codeGeneratorIndex.
                    addToCRC(innerString[codeGeneratorIndex % innerString.Length]);
                    List<string> localAnswers = question.GetAnswers();
                    for (int i = 0; i < localAnswers.Count; i++)
                    {
                        writer.WriteAttributeString("Answer" + i.ToString(), localAnswers[i]);
                        string innerAnswerString = localAnswers[i];
                        int innerIndex = codeGeneratorIndex + (i + 1);
                        addToCRC(innerAnswerString[innerIndex % innerAnswerString.Length]);
                    }
                    writer.WriteAttributeString("ShortExplanation", question.GetShortExplanation());
                    writer.WriteAttributeString("LongExplanation", question.GetLongExplanation());
                    // Enum names are written with ToString() so GetSubjectFromTheme and
                    // GetDifficultyLevel can map them back exactly.
                    writer.WriteAttributeString("Theme", question.GetSubject().ToString());
                    writer.WriteAttributeString("DifficultyLevel", question.GetDifficultyLevel().ToString());
                    writer.WriteAttributeString("Author", question.GetAuthor());
                    writer.WriteAttributeString("Center", question.GetCenter());
                    writer.WriteAttributeString("Image", question.GetImageName());
                    writer.WriteEndElement();
                    questionID++;
                    codeGeneratorIndex++;
                }

                // The Random element is written after all questions, once crcCode holds every
                // sampled character.
                writer.WriteStartElement("Random");
                writer.WriteString(crcCode);
                writer.WriteEndElement();

                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            catch (Exception ex)
            {
                Debug.LogError("There was an error writing XML file" + ex);
            }
        }
    }

    /// <summary>
    /// Same output as the editor writer, but into an XML folder under
    /// Application.persistentDataPath. It has no try block, so any write error reaches the caller.
    /// </summary>
    private void WriteQuestionsXMLFromArray(List<Question> questions, string language)
    {
        string path = "";
        switch (language)
        {
            case "en":
                path = "XML/QuestionsEn.xml";
                break;
            case "es":
                path = "XML/QuestionsEs.xml";
                break;
            case "fr":
                path = "XML/QuestionsFr.xml";
                break;
            case "ar":
                path = "XML/QuestionsAr.xml";
                break;
            case "eu":
                path = "XML/QuestionsEu.xml";
                break;
            case "ga":
                path = "XML/QuestionsGa.xml";
                break;
            case "de":
                path = "XML/QuestionsDe.xml";
                break;
        }

        crcCode = "";

        XmlWriterSettings settings = new XmlWriterSettings();
        settings.Indent = true;
        settings.NewLineOnAttributes = true;

        // XmlWriter.Create does not create missing folders, so the XML directory is made first.
        DirectoryInfo questionsPath = new DirectoryInfo(Application.persistentDataPath + "/XML");
        if (!questionsPath.Exists)
        {
            questionsPath.Create(); //Create directory if it not exists
        }
        // Path.Combine with the relative "XML/..." path lands inside the directory created above.
        using (XmlWriter writer = XmlWriter.Create(Path.Combine(Application.persistentDataPath, path), settings))
        {
            int questionID = 0;
            int codeGeneratorIndex = 1;

            writer.WriteStartDocument();
            writer.WriteStartElement("Questions");


            foreach (Question question in questions)
            {

                writer.WriteStartElement("Question");
                writer.WriteAttributeString("ID", questionID.ToString());
                writer.WriteAttributeString("CommonID", question.GetQuestionCommonID().ToString());
                writer.WriteAttributeString("Wording", question.GetQuestion());
                string innerString = question.GetQuestion();
                addToCRC(innerString[codeGeneratorIndex % innerString.Length]);
                List<string> localAnwers = question.GetAnswers();
                for (int i = 0; i < localAnwers.Count; i++)
                {
                    writer.WriteAttributeString("Answer" + i.ToString(), localAnwers[i]);
                    string innerAnswerString = localAnwers[i];
                    int innerIndex = codeGeneratorIndex + ((i + 1));
                    addToCRC(innerAnswerString[innerIndex % innerAnswerString.Length]);
                }
                writer.WriteAttributeString("ShortExplanation", question.GetShortExplanation());
                writer.WriteAttributeString("LongExplanation", question.GetLongExplanation());
                writer.WriteAttributeString("Theme", question.GetSubject().ToString());
                writer.WriteAttributeString("DifficultyLevel", question.GetDifficultyLevel().ToString());
                writer.WriteAttributeString("Author", question.GetAuthor());
                writer.WriteAttributeString("Center", question.GetCenter());
                writer.WriteAttributeString("Image", question.GetImageName());
                writer.WriteEndElement();
                codeGeneratorIndex++;
                questionID++;
            }

            writer.WriteStartElement("Random");
            writer.WriteString(crcCode);
            writer.WriteEndElement();

            writer.WriteEndElement();
            writer.WriteEndDocument();
        }
    }


    /// <summary>
    /// Reads the shared source file in Resources/XML, which holds every question once with one
    /// Text element per language, and fills mQuestions with the texts in the given language.
    /// </summary>
    private void LoadQuestionFromFile(string fileName, string language)
    {
        mQuestions.Clear();
        XmlDocument document = new XmlDocument();
        document.Load(Path.Combine(Application.dataPath, "Resources/XML/" + fileName));
        foreach (XmlElement questionElement in document.GetElementsByTagName("Question"))
        {
            XmlElement text = (XmlElement)questionElement.SelectSingleNode("Text[@Lang='" + language + "']");
            if (text == null) continue;
            List<string> answers = new List<string>();
            for (int i = 0; i < 4; i++) answers.Add(text.GetAttribute("Answer" + i.ToString()));
            int commonIndex;
            Int32.TryParse(questionElement.GetAttribute("CommonID"), out commonIndex);
            mQuestions.Add(new Question(text.GetAttribute("Wording"), answers, text.GetAttribute("ShortExplanation"), text.GetAttribute("LongExplanation"), questionElement.GetAttribute("Author"), questionElement.GetAttribute("Center"), questionElement.GetAttribute("Image"), GetDifficultyLevel(questionElement.GetAttribute("DifficultyLevel")), GetSubjectFromTheme(questionElement.GetAttribute("Theme")), commonIndex));
        }
	}


    /// <summary>
    /// List capacity only grows when more items are added than it can hold (for example 1500
    /// becomes 3000), so this logs when more than MAXIMUM_QUESTION_NUMBER questions were added at
    /// some point.
    /// </summary>
    private void CheckQuestionListSize()
    {
		  if (mQuestions.Capacity > MAXIMUM_QUESTION_NUMBER)
		  {
				Debug.Log("Default list size should be higher");
		  }
    }

    /// <summary>
    /// Clears every index list and refills it from mQuestions, so it can run after every load
    /// without leaving stale positions. Each question always goes into mQuestionIndexes, but only
    /// into the filtered lists whose slot its enum value falls within. Example: question 7 with
    /// difficulty 1 and subject 3 is added to level list [1], subject list [3] and pair list
    /// [1][3].
    /// </summary>
    private void QuestionPrecalculations()
    {//Precalculateaspects of the list of questions that wont change

        //Clear lists
        mQuestionIndexes.Clear();
        for (int i = 0; i < mQuestionIndexesForDifficultyLevels.Count; i++)
        {
            mQuestionIndexesForDifficultyLevels[i].Clear();
        }

        for (int i = 0; i < mQuestionIndexesForSubjects.Count; i++)
        {
            mQuestionIndexesForSubjects[i].Clear();
        }

        for (int i = 0; i < mQuestionIndexesForSubjectsAndDifficulties.Count; i++)
        {
            for (int j = 0; j < mQuestionIndexesForSubjectsAndDifficulties[i].Count; j++)
            {
                mQuestionIndexesForSubjectsAndDifficulties[i][j].Clear();
            }
        }

        //Add all questions
        int difficultyLevel = 0;
        int subject = 0;
        for (int i = 0; i < mQuestions.Count; i++)
        {
            mQuestionIndexes.Add(i);

            difficultyLevel = (int)mQuestions[i].GetDifficultyLevel();
            if (difficultyLevel >= 0 && difficultyLevel < mQuestionIndexesForDifficultyLevels.Count)
            {
                mQuestionIndexesForDifficultyLevels[difficultyLevel].Add(i);
            }

            subject = (int)mQuestions[i].GetSubject();
            if (subject >= 0 && subject < mQuestionIndexesForSubjects.Count)
            {
                mQuestionIndexesForSubjects[subject].Add(i);
            }

            // This needs both values in range, so a question with an unrecognised difficulty or
            // subject appears only in mQuestionIndexes and in at most one of the single-filter
            // lists.
            if (difficultyLevel >= 0 && difficultyLevel < mQuestionIndexesForSubjectsAndDifficulties.Count && subject >= 0 && subject < mQuestionIndexesForSubjectsAndDifficulties[difficultyLevel].Count)
            {
                mQuestionIndexesForSubjectsAndDifficulties[difficultyLevel][subject].Add(i);
            }
        }
    }

    /// <summary>
    /// ProcessString runs first so digits inside sub and sup tags become Unicode sub- and
    /// superscripts before the tags are stripped below. Removal follows array order: the longer
    /// entries that contain '&gt;' or '"' are listed before the bare "&gt;" and "\"" entries so
    /// they still match whole. The loop then collapses space runs: four spaces become two, then
    /// one. Only trailing whitespace is trimmed.
    /// </summary>
    private string cleanString(string source)
    {
        source = ProcessString(source);
        string[] removableStrings = {"<p>",
                                     "</p>",
                                     "<span style=\"background-color: rgba(255, 255, 255, 0);\">",
                                     "</span>",
                                     "<div class=\"text-wrap\" style=\"min-height: 18px;\">\xA0</div> <div class=\"result-footer\" style=\"height: 33px;\">\xA0</div>",
                                     "<span style=\"font-size: xx-small;\">",
                                     "<sub>",
                                     "</sub>",
                                     "<sup>",
                                     "</sup>",
                                     "&#10;",
                                     "&#xA;",
                                     "\t",
                                     "\t",
                                     "<strong>",
                                     "</strong>",
                                     "<a",
                                     "</a>",
                                     "href=",
                                     ">",
                                     "&quot;",
                                     "\""};
        foreach (string s in removableStrings)
        {
            source = source.Replace(s, string.Empty);
        }
        // A single Replace pass only halves a run of spaces, so it repeats until no double space
        // is left.
        while (source.IndexOf("  ") != -1)
        { //Remove double space, for each occurrence
            source = source.Replace("  ", " ");

        }
        return source.TrimEnd();
    }

    /// <summary>
    /// Splits on the tag strings and converts every odd piece, which is the text between an opening
    /// and a closing tag. Example: "H&lt;sub&gt;2&lt;/sub&gt;O" splits into "H", "2", "O" and
    /// becomes "H₂O". Empty pieces are kept, so the parity holds also when the text starts with a
    /// tag. Subscripts are handled before superscripts.
    /// </summary>
    private string ProcessString(string source)
    {
        if (source.Contains("<sub>"))
        {
            string[] subStringList = { "<sub>", "</sub>" };
            string[] splitString = source.Split(subStringList, StringSplitOptions.None);
            for (int i = 0; i < splitString.Length; i++)
            {
                if (i % 2 == 1)
                { //Split the source string into a pair vector, taking the substrings as separators 
                  // Adjust each pair substring
                  //Odd substrings are the ones containing substring symbols (example: H2O -> H<sub>2</sub>O)
                    splitString[i] = SubindexString(splitString[i]);
                }
            }
            // Joining the pieces rebuilds the string without the sub tags, because Split already
            // consumed them.
            source = "";
            for (int i = 0; i < splitString.Length; i++)
            { //Maintain the result string
                source += splitString[i];
            }
        }

        // Runs on the output of the subscript pass, so text can mix both kinds of tag.
        if (source.Contains("<sup>"))
        {
            string[] superStringList = { "<sup>", "</sup>" };
            string[] splitString = source.Split(superStringList, StringSplitOptions.None);
            for (int i = 0; i < splitString.Length; i++)
            {
                if (i % 2 == 1)
                { //Split the source string into a pair vector, taking the substrings as separators
                  // Adjust each pair substring
                  //Odd substrings are the ones containing substring symbols (example: H2O -> H<sub>2</sub>O)
                    splitString[i] = SuperindexString(splitString[i]);
                }
            }
            source = "";
            for (int i = 0; i < splitString.Length; i++)
            { //Maintain the result string
                source += splitString[i];
            }
        }
        return source;


    }

    /// <summary>
    /// Maps ASCII digits 0-9 to their Unicode subscript forms. Each Replace already changes every
    /// occurrence, so the result is the same however many times the loop repeats; an empty string
    /// comes back unchanged.
    /// </summary>
    private string SubindexString(string source)
    {//Replace every digit appearance for its subindex symbol, from the source string

        for (int i = 0; i < source.Length; i++)
        {
            source = source.Replace('0', '₀');
            source = source.Replace('1', '₁');
            source = source.Replace('2', '₂');
            source = source.Replace('3', '₃');
            source = source.Replace('4', '₄');
            source = source.Replace('5', '₅');
            source = source.Replace('6', '₆');
            source = source.Replace('7', '₇');
            source = source.Replace('8', '₈');
            source = source.Replace('9', '₉');
        }
        return source;
    }


    /// <summary>
    /// Like SubindexString, but with superscript digits and also superscript minus and plus, so
    /// charge notation such as "2-" becomes "²⁻".
    /// </summary>
    private string SuperindexString(string source)
    {//Replace every digit appearance for its superindex symbol, from the source string (source = substring of substring superStringList)
        for (int i = 0; i < source.Length; i++)
        {
            source = source.Replace('0', '⁰');
            source = source.Replace('1', '¹');
            source = source.Replace('2', '²');
            source = source.Replace('3', '³');
            source = source.Replace('4', '⁴');
            source = source.Replace('5', '⁵');
            source = source.Replace('6', '⁶');
            source = source.Replace('7', '⁷');
            source = source.Replace('8', '⁸');
            source = source.Replace('9', '⁹');
            source = source.Replace('-', '⁻');
            source = source.Replace('+', '⁺');
        }
        return source;
    }

    //Converter Functions
    private Question.DifficultyLevel GetDifficultyLevel(string difficulty)
    {
        switch (difficulty)
        {
            case "DIFFICULTY_LEVEL_EASY":
                return Question.DifficultyLevel.DIFFICULTY_LEVEL_EASY;
            case "DIFFICULTY_LEVEL_MEDIUM":
                return Question.DifficultyLevel.DIFFICULTY_LEVEL_MEDIUM;
            case "DIFFICULTY_LEVEL_HARD":
                return Question.DifficultyLevel.DIFFICULTY_LEVEL_HARD;
            case "DIFFICULTY_LEVEL_PRIMARY_SCHOOL":
                return Question.DifficultyLevel.DIFFICULTY_LEVEL_PRIMARY_SCHOOL;
            case "DIFFICULTY_LEVEL_IMPOSSIBLE":
                return Question.DifficultyLevel.DIFFICULTY_LEVEL_IMPOSSIBLE;

            default:
                Debug.LogError("Unknown difficulty level!");
                break;
        }
        return Question.DifficultyLevel.DIFFICULTY_LEVEL_NONE;
    }

    /// <summary>
    /// Maps the Theme attribute back to a Subject using the names the writers emit. Null, unknown
    /// or differently cased text returns SUBJECT_NONE after logging, so that question can only be
    /// drawn through mQuestionIndexes or through its difficulty.
    /// </summary>
    private Question.Subject GetSubjectFromTheme(string theme)
    {
        switch (theme)
        {
            case "SUBJECT_CHEMISTRY":
                return Question.Subject.SUBJECT_CHEMISTRY;
            case "SUBJECT_MATERIALS":
                return Question.Subject.SUBJECT_MATERIALS;
            case "SUBJECT_INSTITUTIONAL":
                return Question.Subject.SUBJECT_INSTITUTIONAL;
            case "SUBJECT_ASTRONOMY":
                return Question.Subject.SUBJECT_ASTRONOMY;
            case "SUBJECT_BIOLOGY":
                return Question.Subject.SUBJECT_BIOLOGY;
            case "SUBJECT_GEOLOGY":
                return Question.Subject.SUBJECT_GEOLOGY;
            case "SUBJECT_MATHEMATICS":
                return Question.Subject.SUBJECT_MATHEMATICS;
            case "SUBJECT_NANOMATERIALS":
                return Question.Subject.SUBJECT_NANOMATERIALS;
            case "SUBJECT_QUIZ":
                return Question.Subject.SUBJECT_QUIZ;
            case "SUBJECT_EXTRA":
                return Question.Subject.SUBJECT_EXTRA;
            case "SUBJECT_PERIODIC_TABLE":
                return Question.Subject.SUBJECT_PERIODIC_TABLE;
            case "SUBJECT_FEMALE_RESEARCHER":
                return Question.Subject.SUBJECT_FEMALE_RESEARCHER;
            case "SUBJECT_PHYSICS":
                return Question.Subject.SUBJECT_PHYSICS;
            case "SUBJECT_ENVIRONMENT":
                return Question.Subject.SUBJECT_ENVIRONMENT;
            case "SUBJECT_ENERGY":
                return Question.Subject.SUBJECT_ENERGY;
            case "SUBJECT_NANOTECHNOLOGY":
                return Question.Subject.SUBJECT_NANOTECHNOLOGY;
            case "SUBJECT_ENOLOGY":
                return Question.Subject.SUBJECT_ENOLOGY;
            case "SUBJECT_ADULTS":
                return Question.Subject.SUBJECT_ADULTS;
            case "SUBJECT_PRIMARY_SCHOOL":
                return Question.Subject.SUBJECT_PRIMARY_SCHOOL;
            case "SUBJECT_EVOLUTION":
                return Question.Subject.SUBJECT_EVOLUTION;
            case "SUBJECT_OCEANOGRAPHY":
                return Question.Subject.SUBJECT_OCEANOGRAPHY;
            case "SUBJECT_SDG":
                return Question.Subject.SUBJECT_SDG;
            case "SUBJECT_ARCHEOLOGY":
                return Question.Subject.SUBJECT_ARCHEOLOGY;
            case "SUBJECT_INORGANIC_NOMENCLATURE":
                return Question.Subject.SUBJECT_INORGANIC_NOMENCLATURE;
            case "SUBJECT_ORGANIC_NOMENCLATURE":
                return Question.Subject.SUBJECT_ORGANIC_NOMENCLATURE;
            case "SUBJECT_ECLIPSE":
                return Question.Subject.SUBJECT_ECLIPSE;
            default:
                Debug.LogError("Unknown subject!");
                break;
        }
        return Question.Subject.SUBJECT_NONE;
    }

    /// <summary>
    /// Appends one character to the shared crcCode; it is used by both loaders and both writers, so
    /// they must reset crcCode before they start sampling.
    /// </summary>
    private void addToCRC(char character)
    {
        crcCode = crcCode + character.ToString();
    }

}
