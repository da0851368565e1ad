/*
 * Queues scripted cutscene sequences for quest steps in the first world. A quest id goes to
 * addTaskGod, which checks a run-once flag table and calls TaskGod for that id, and also for any
 * earlier table entries still pending. TaskGod picks one cached operation list and passes a
 * ToArray copy to the play module's logic script. Each list getter builds its List<COprate> on
 * first read and keeps it, so localized text and the X/Y-derived coordinates are fixed from then
 * on. The flag table and all list caches live on the single instance reached through aAGodData.
 * Release resets the flags, drops two caches and clears the logic queue.
 */
using System.Collections.Generic;
using System.Globalization;
using RENLABEX.Game;
using UnityEngine;
namespace RENLABEX.Data
{
    /// <summary>
    /// Holds the scripted operation lists for each quest step of the first world and runs the
    /// matching list once per step. Each list is a sequence of COprate entries queued on the play
    /// module's logic script.
    /// </summary>
    public class AGodData
    {
        /// <summary>
        /// Backing field for the lazily created shared instance. It is public, so assigning null
        /// here makes the next read of aAGodData build a fresh instance.
        /// </summary>
        public static AGodData m_aAGodData;
        /// <summary>
        /// Creates the shared instance on first read. There is no locking, so it relies on being
        /// read from a single thread.
        /// </summary>
        public static AGodData aAGodData
        {
            get
            {
                // The getter only fills the field when it is null. Because m_aAGodData is public,
                // an instance assigned from elsewhere is returned as it is and is never replaced
                // here.
                if (m_aAGodData == null)
                {
                    // Construction runs only the field initializers: X, Y and the flag table with
                    // every entry false. No operation list is built until its own getter is read.
                    m_aAGodData = new AGodData();
                }
                return m_aAGodData;
            }
        }
        /// <summary>
        /// X and Y are offsets added to some hard-coded coordinates in the lists below. For
        /// example, 107.4 + 104.1 = 211.5 and 98 + 170.8 = 268.8. They are read only while a list
        /// is first built, so changing them later does not move lists that are already cached.
        /// </summary>
        float X = 104.1f;
        /// <summary>
        /// Only the lists for 7000102, 7000103, 7000104, 7000107, 7000285, 7000287 and 7000288 read
        /// X or Y. Every other coordinate in this file is a literal. A worked sum: 155.6 + 170.8
        /// gives about 326.4 for the z value used in 7000287 and 7000288.
        /// </summary>
        float Y = 170.8f;
        /// <summary>
        /// Resets the state so the opening sequences can play again. The run flags go back to false
        /// and the queue that is still pending is cleared.
        /// </summary>
        public void Release()
        {
            // Only these two caches are dropped. Their getters run side effects (hiding UI,
            // removing an effect), and clearing the cache makes those side effects run again on
            // the next access. Every other list stays cached with the text it resolved the first
            // time.
            this.m_GodData7000313 = null;
            // Every other cache is kept. For example, GodData7000341 keeps the three lines that
            // GetTextByStrID returned when it was first built. Text that changes after that shows
            // up only if the whole instance is replaced by setting m_aAGodData to null.
            this.m_GodData7000342 = null;
            // This must stay identical to the initializer of m_arrTaskGodId below. Otherwise,
            // after Release, a different set of ids would be allowed to run.
            this.m_arrTaskGodId = new TaskGodId[]
            {
           new TaskGodId (7000313,false) ,
           new TaskGodId (7000341,false) ,
           new TaskGodId (7000342,false) ,
           new TaskGodId (7000100,false) ,
           new TaskGodId (7000102,false) ,
           new TaskGodId (7000104,false) ,
           new TaskGodId (7000105,false) ,
           new TaskGodId (7000106,false) ,
           new TaskGodId (7000107,false) ,
           new TaskGodId (7000110,false) ,
           new TaskGodId (7000111,false) ,
           new TaskGodId (7000112,false) ,
           new TaskGodId (7000113,false) ,
           new TaskGodId (7000114,false) ,
           new TaskGodId (7000315,false) ,
           new TaskGodId (7000340,false) ,
           new TaskGodId (7000287,false) ,
           new TaskGodId (7000288,false) ,
           new TaskGodId (7000289,false) ,
           new TaskGodId (7000009,false) ,

            };
            // Clears anything already queued, so a sequence that was half played does not continue
            // after the reset.
            this.m_aMoudlePlay.LogicScript.ClearQueue();
        }
        /// <summary>
        /// One entry per quest id that may trigger a scripted sequence. m_bIsRun records whether
        /// that sequence has already been queued, so each one plays at most once until Release.
        /// </summary>
        public TaskGodId[] m_arrTaskGodId = new TaskGodId[]
        {
           new TaskGodId (7000313,false) ,
           new TaskGodId (7000341,false) ,
           new TaskGodId (7000342,false) ,
           new TaskGodId (7000100,false) ,
           new TaskGodId (7000102,false) ,
           new TaskGodId (7000104,false) ,
           new TaskGodId (7000105,false) ,
           new TaskGodId (7000106,false) ,
           new TaskGodId (7000107,false) ,
           new TaskGodId (7000110,false) ,
           new TaskGodId (7000111,false) ,
           new TaskGodId (7000112,false) ,
           new TaskGodId (7000113,false) ,
           new TaskGodId (7000114,false) ,
           new TaskGodId (7000315,false) ,
           new TaskGodId (7000340,false) ,
           new TaskGodId (7000287,false) ,
           new TaskGodId (7000288,false) ,
           new TaskGodId (7000289,false) ,
           new TaskGodId (7000009,false) ,

        };
        /// <summary>
        /// Entry point used when a quest step is reached. It does nothing outside the first world,
        /// and nothing once the logic script's ClearKey is set.
        /// </summary>
        public void addTaskGod(int id)//屏蔽任务上帝=
        {
            // Both checks come before the table lookup. A call outside the first world, or with
            // ClearKey set, therefore leaves every flag as it was, and a later call in the first
            // world can still run all pending entries.
            if (!this.m_aMoudlePlay.World.IsFirstWorld() || this.m_aMoudlePlay.LogicScript.ClearKey)
            {
                // An early return marks nothing as run and queues nothing.
                return;
            }
            // An id that is not in the table runs nothing and leaves every entry as it is.
            if (System.Array.FindIndex(this.m_arrTaskGodId, t => t.m_nTaskId == id) < 0)
            {
                return;
            }
            // i caches the array length and j is the index, so the loop visits every entry in
            // order until it hits a break.
            for (int i = this.m_arrTaskGodId.Length, j = 0; j < i; j++)
            {
                // The table is walked in order, and the else branch below runs every earlier entry
                // whose flag is still false. Reporting a later id therefore first queues each
                // skipped sequence before it. For example, if only 7000313 has run and 7000102
                // arrives, the lists for 7000341, 7000342 and 7000100 are queued in that order,
                // then the one for 7000102. The break below stops the walk at the match, so
                // entries after it are never touched.
                if (this.m_arrTaskGodId[j].m_nTaskId == id)
                {
                    // An id that has already run is ignored. This keeps the sequence from being
                    // queued twice when the step is reported again.
                    if (this.m_arrTaskGodId[j].m_bIsRun == true)
                    {
                        // An already-run match still ends the walk here. Any pending earlier
                        // entries were already queued on the way, so a repeated report of the same
                        // id queues nothing.
                        break;
                    }
                    // Lists queued during one call reach the logic script in table order, because
                    // each TaskGod call hands its copy over before the next one starts.
                    this.TaskGod(id);

                    // The flag is set after the list has been queued. If TaskGod throws, the flag
                    // stays false and a later call tries again.
                    this.m_arrTaskGodId[j].m_bIsRun = true;
                    // Breaking here is what keeps later table entries pending for a later call.
                    break;
                }
                else
                {
                    // An earlier entry that has already run is passed over, so the catch-up never
                    // queues a sequence twice.
                    if (this.m_arrTaskGodId[j].m_bIsRun == false)
                    {
                        // If this call throws, the exception leaves addTaskGod before the matched
                        // id is reached. Entries flagged before the throw stay true, and this one
                        // and the match stay false.
                        this.TaskGod(this.m_arrTaskGodId[j].m_nTaskId);
                        this.m_arrTaskGodId[j].m_bIsRun = true;
                    }
                }
            }
        }
        /// <summary>
        /// Always read through CGameMaster, so it is never cached and always follows whatever
        /// MoudlePlay the game master currently holds.
        /// </summary>
        public CMoudlePlay m_aMoudlePlay
        {
            get
            {
                // Every access goes through CGameMaster.Instance. If that instance or its
                // MoudlePlay is null, addTaskGod, Release and TaskGod throw a
                // NullReferenceException at their first use of this property.
                return CGameMaster.Instance.MoudlePlay;
            }
        }
        /// <summary>
        /// Maps a quest id to the operation list to queue. ToArray hands the logic script its own
        /// array, so the cached list itself is never changed by the queue. An id with no matching
        /// branch queues nothing.
        /// </summary>
        private void TaskGod(int indexID)//任务ID;
        {
            // The checks are separate ifs rather than else-ifs. The ids are all different, so at
            // most one branch runs per call. From 7000104 on, the list that is queued carries a
            // different number from the id that selects it. Still, in each branch whose list
            // contains a SubmitTask, the submitted id equals the selecting id. For example,
            // 7000110 queues GodData7000107, which submits 7000110.
            if (indexID == 7000313)
            {
                // The lists are read through the shared instance, not through this one. Both are
                // the same object as long as this object was obtained from aAGodData.
                this.m_aMoudlePlay.LogicScript.TaskRunScript(aAGodData.GodData7000313.ToArray());

            }
            if (indexID == 7000341)
            {
                // GodData7000341 ends by submitting 7000341.
                this.m_aMoudlePlay.LogicScript.TaskRunScript(aAGodData.GodData7000341.ToArray());

            }
            if (indexID == 7000342)
            {
                // Reading GodData7000342 for the first time removes its notice effect at this
                // point, before its copy is queued.
                this.m_aMoudlePlay.LogicScript.TaskRunScript(aAGodData.GodData7000342.ToArray());
            }
            if (indexID == 7000100)
            {
                // This list holds only the submit for 7000100, so the step is reported with no
                // scene operation.
                this.m_aMoudlePlay.LogicScript.TaskRunScript(aAGodData.GodData7000100.ToArray());
            }
            if (indexID == 7000102)
            {
                // GodData7000102 submits 7000102 partway through and then keeps queuing its
                // camera, input and guide steps.
                this.m_aMoudlePlay.LogicScript.TaskRunScript(aAGodData.GodData7000102.ToArray());
            }
            if (indexID == 7000104)
            {
                // Id 7000104 queues the single two-companion move in GodData7000103, which has no
                // SubmitTask.
                this.m_aMoudlePlay.LogicScript.TaskRunScript(aAGodData.GodData7000103.ToArray());
            }
            if (indexID == 7000105)
            {
                // Id 7000105 queues GodData7000104. That list ends with a delay and has no
                // SubmitTask.
                this.m_aMoudlePlay.LogicScript.TaskRunScript(aAGodData.GodData7000104.ToArray());
            }
            if (indexID == 7000106)
            {
                // Id 7000106 queues GodData7000105, which submits 7000106.
                this.m_aMoudlePlay.LogicScript.TaskRunScript(aAGodData.GodData7000105.ToArray());
            }
            if (indexID == 7000107)
            {
                // Id 7000107 queues GodData7000106, the hide, camera pass and show sequence. That
                // list has no SubmitTask.
                this.m_aMoudlePlay.LogicScript.TaskRunScript(aAGodData.GodData7000106.ToArray());
            }
            if (indexID == 7000110)
            {
                // Id 7000110 queues GodData7000107, which submits 7000110 as its last entry.
                this.m_aMoudlePlay.LogicScript.TaskRunScript(aAGodData.GodData7000107.ToArray());
            }
            if (indexID == 7000111)
            {
                // Id 7000111 queues GodData7000110, which submits 7000111 after its dialogue.
                this.m_aMoudlePlay.LogicScript.TaskRunScript(aAGodData.GodData7000110.ToArray());
            }
            if (indexID == 7000112)
            {
                // Id 7000112 queues GodData7000111, which submits 7000112 as its second entry.
                this.m_aMoudlePlay.LogicScript.TaskRunScript(aAGodData.GodData7000111.ToArray());

            }
            if (indexID == 7000113)
            {
                // Id 7000113 queues GodData7000112, which submits 7000113 after placing the
                // characters.
                this.m_aMoudlePlay.LogicScript.TaskRunScript(aAGodData.GodData7000112.ToArray());
            }
            if (indexID == 7000114)
            {
                // Id 7000114 queues GodData7000113, whose only entry submits 7000114.
                this.m_aMoudlePlay.LogicScript.TaskRunScript(aAGodData.GodData7000113.ToArray());
            }
            if (indexID == 7000285)
            {
                this.m_aMoudlePlay.LogicScript.TaskRunScript(aAGodData.GodData7000114.ToArray());
            }
            if (indexID == 7000315)
            {
                // Id 7000315 queues GodData7000285, which submits 7000315.
                this.m_aMoudlePlay.LogicScript.TaskRunScript(aAGodData.GodData7000285.ToArray());
            }
            if (indexID == 7000340)
            {
                // Id 7000340 queues GodData7000286. That list hands 7000340 to UI 1001 instead of
                // submitting it.
                this.m_aMoudlePlay.LogicScript.TaskRunScript(aAGodData.GodData7000286.ToArray());

            }
            if (indexID == 7000287)
            {
                // Id 7000287 queues GodData7000340, which submits 7000287 after UI 1004 has been
                // shown and closed.
                this.m_aMoudlePlay.LogicScript.TaskRunScript(aAGodData.GodData7000340.ToArray());

            }
            if (indexID == 7000288)
            {
                // Id 7000288 queues GodData7000287, the longest list here, which submits 7000288.
                this.m_aMoudlePlay.LogicScript.TaskRunScript(aAGodData.GodData7000287.ToArray());

            }
            if (indexID == 7000289)
            {
                // Id 7000289 queues GodData7000288, which submits 7000289.
                this.m_aMoudlePlay.LogicScript.TaskRunScript(aAGodData.GodData7000288.ToArray());

            }
            if (indexID == 7000009)
            {
                // Id 7000009 queues GodData7000009, which hands control back and submits 7000009.
                this.m_aMoudlePlay.LogicScript.TaskRunScript(aAGodData.GodData7000009.ToArray());
            }
        }
        //主角出生
        List<COprate> m_GodData7000313;
        /// <summary>
        /// The two UI calls below run at the first read of this property, which happens inside
        /// TaskGod just before the copy is queued. The joystick designer and skill bar are
        /// therefore hidden before any queued step of this list runs. A second read without Release
        /// builds nothing and hides nothing.
        /// </summary>
        public List<COprate> GodData7000313
        {
            get
            {
                if (m_GodData7000313==null)
                {
                    m_GodData7000313 = new List<COprate> ();  
                    CGameMaster.Instance.MoudlePlay.UIJoyStick.ShowTheDesigner(false);
                    CGameMaster.Instance.MoudlePlay.UIMainSkill.SetVisible(false);
                    // The camera operation takes 13 string parameters. The same layout is used by
                    // every CameraAnimationTwo entry in this file that has 13 values, so a changed
                    // entry must keep that count and order.
                    m_GodData7000313.Add(new COprate()
                    {
                        oprate = E_Oprate.CameraAnimationTwo,
                        arrParas = new string[13] { "101", "3", "-128", "0", "2", "-75", "-77", "0", "2500","-1","500","2","1" }

                    });
                       
                    // The movie takes only its id here. The PlayMovie entries in GodData7000112
                    // and GodData7000009 pass two and three values.
                    m_GodData7000313.Add(new COprate()
                    {
                        oprate = E_Oprate.PlayMovie,
                        arrParas = new string[1] { "91900776" }

                    });
                    
                    // Control changes for the player (type 1) and the two companions (type 4)
                    // follow the movie, so they happen after it has been queued.
                    m_GodData7000313.Add(new COprate()
                    {
                      oprate = E_Oprate.ChangeController,
                      arrParas = new string[3] { "1", "1", "2" }
                    });
                 
                    m_GodData7000313.Add(new COprate()
                    {
                        oprate = E_Oprate.ChangeController,
                        arrParas = new string[3] { "4", "38000517", "2" }
                    });
      
                    m_GodData7000313.Add(new COprate()
                    {
                        oprate = E_Oprate.ChangeController,
                        arrParas = new string[3] { "4", "38000515", "2" }
                    });
                      // The two camera entries that follow differ from the first one in position.
                      // They also differ from each other in values eight to ten: "0","2500","-1"
                      // in the first and "1","10000","0" in the second.
                      m_GodData7000313.Add(new COprate()
                    {
                        oprate = E_Oprate.CameraAnimationTwo,
                        arrParas = new string[13] { "96.48", "5.64", "-114.86", "0", "2", "12", "-162.7996", "0", "2500","-1","500","2","1" }

                    });
                      m_GodData7000313.Add(new COprate()
                      {
                          oprate = E_Oprate.CameraAnimationTwo,
                          arrParas = new string[13] { "94.58", "5.64", "-102.18", "0", "2", "9", "-162.7996", "1", "10000", "0","500","2","1" }

                      });

                      // UI 1006 opened here stays open until GodData7000342 closes it for the
                      // mechanism sequence and opens it again. GodData7000009 then closes it for
                      // good.
                      m_GodData7000313.Add(new COprate()
                      {
                          oprate = E_Oprate.OpenUI,
                          arrParas = new string[1] { "1006" }

                      });
                      

                    // WSAD movement is set with 0 here and is only set with 1 again in the next
                    // step's list (7000102).
                    m_GodData7000313.Add(new COprate()
                    {
                        oprate = E_Oprate.MoveWSADKey,
                        arrParas = new string[1] { "0" }

                    });

                    // The speed is set before the walk and move steps, because moves queued
                    // afterwards use it. Each target takes three values: type, id, speed.
                    m_GodData7000313.Add(new COprate()
                              {
                                  oprate = E_Oprate.SpriteSpeed,
                                  arrParas = new string[6] { "4", "38000515", "150", "4", "38000517", "150" }
                              });
                    // The player plays walk while both companions are set to stand before any move
                    // is queued. GodData7000102 queues its walk after its moves instead.
                    m_GodData7000313.Add(new COprate()
                    {
                        oprate = E_Oprate.SpritePlay,
                        arrParas = new string[3] { "1", "1", "walk" }
                    });
                    m_GodData7000313.Add(new COprate()
                    {
                        oprate = E_Oprate.SpritePlay,
                        arrParas = new string[3] { "4", "38000517", "stand" }
                    });
                    m_GodData7000313.Add(new COprate()
                    {
                        oprate = E_Oprate.SpritePlay,
                        arrParas = new string[3] { "4", "38000515", "stand" }
                    });


                    // The two companions are sent first and the player last. The trailing "1"
                    // appears only in these ten-value moves and is absent from the nine-value
                    // ones.
                    m_GodData7000313.Add(new COprate()
                    {
                        oprate = E_Oprate.MoveToEndSetRotation,
                        arrParas = new string[10] { "4", "38000515", "208.6", "76.7", "0","0" ,"0" ,"0","0","1"}
                    });
                    // Both companion moves have "0" as their ninth value.
                    m_GodData7000313.Add(new COprate()
                    {
                        oprate = E_Oprate.MoveToEndSetRotation,
                        arrParas = new string[10] { "4", "38000517", "210.3", "75.1", "0","0" ,"0" ,"0","0","1"}
                    });
                    // The player's move has "1" as its ninth value where the companions have "0".
                    // The moves in GodData7000102 split the same way.
                    m_GodData7000313.Add(new COprate()
                    {
                        oprate = E_Oprate.MoveToEndSetRotation,
                        arrParas = new string[10] { "1", "1", "213", "76", "0", "0", "0", "0", "1","1"}
                    });

                    // SubmitTask is placed last so the step is reported only after every operation
                    // before it has been queued.
                    m_GodData7000313.Add(new COprate()
                    {
                        oprate = E_Oprate.SubmitTask,
                        arrParas = new string[] { "7000313" }

                    });
                }
                return m_GodData7000313;
            }
        }
        //7000341=对话
        List<COprate> m_GodData7000341;
        /// <summary>
        /// Three spoken lines alternate between the two companions. Each line is preceded by its
        /// own sound, and the last value of a Talk entry is a number such as "3.5" or "4".
        /// </summary>
        public List<COprate> GodData7000341
        {
            get
            {
                if (m_GodData7000341 == null)
                {
                    m_GodData7000341 = new List<COprate>();
                   
                    // Here every Add2DSoundEffect targets "1","1" and each Talk targets a
                    // companion with type "2". Most later lists give the sound the speaking
                    // companion's type "4" and id.
                    m_GodData7000341.Add(new COprate()
                    {
                        oprate = E_Oprate.Add2DSoundEffect,
                        arrParas = new string[] { "1", "1", "91901462" }

                    });
                
                    // GetTextByStrID runs while the list is built, and its result is stored in the
                    // array. The line stays as first resolved for as long as this cache lives.
                    m_GodData7000341.Add(new COprate()
                    {
                        oprate = E_Oprate.Talk,
                        arrParas = new string[] { "2", "38000515", CTools.GetTextByStrID(90001326), "3.5" }

                    });
                    m_GodData7000341.Add(new COprate()
                    {
                        oprate = E_Oprate.Add2DSoundEffect,
                        arrParas = new string[] { "1", "1", "91901509" }

                    });
                    m_GodData7000341.Add(new COprate()
                    {
                        oprate = E_Oprate.Talk,
                        arrParas = new string[] { "2", "38000517", CTools.GetTextByStrID(90001327), "4" }

                    });
                    m_GodData7000341.Add(new COprate()
                    {
                        oprate = E_Oprate.Add2DSoundEffect,
                        arrParas = new string[] { "1", "1", "91901463" }

                    });
                    
                    m_GodData7000341.Add(new COprate()
                    {
                        oprate = E_Oprate.Talk,
                        arrParas = new string[] { "2", "38000515", CTools.GetTextByStrID(90001328), "3.5" }

                    });
                    // SubmitTask comes after the last Talk, so 7000341 is reported only after all
                    // three lines have been queued.
                    m_GodData7000341.Add(new COprate()
                    {
                        oprate = E_Oprate.SubmitTask,
                        arrParas = new string[] { "7000341" }

                    });
                }
                return m_GodData7000341;
            }
        }
        List<COprate> m_GodData7000342;
        /// <summary>
        /// The getter removes an effect from the common notice UI as soon as the list is first
        /// read, before any of its steps are queued.
        /// </summary>
        public List<COprate> GodData7000342
        {
            get
            {
                if (m_GodData7000342 == null)
                {
                    // Both companions end up at the same point, 212.6, 81.2, one after the other.
                    // The player follows to that point later in this list.
                    m_GodData7000342 = new List<COprate>();
                    CGameMaster.Instance.MoudlePlay.UICommonNotice.RemoveEffectHelperListByID(91100811);
                    // The speed is raised to 400 from the 150 used in the opening step before the
                    // companions move off.
                    m_GodData7000342.Add(new COprate()
                    {
                        oprate = E_Oprate.SpriteSpeed,
                        arrParas = new string[6] { "4", "38000515", "400", "4", "38000517", "400" }
                    });

                    // The nine-value move has no trailing "1", unlike the ten-value moves in the
                    // opening list.
                    m_GodData7000342.Add(new COprate()
                    {
                        oprate = E_Oprate.MoveToEndSetRotation,
                        arrParas = new string[9] { "4", "38000515", "212.6", "81.2", "0" ,"0","0","0","0"}
                    });
                    
                    // The two MonsterSling entries share 37005531 and the last two coordinates,
                    // 212.5 and 254.0. Only the first coordinate differs: 211.3 here and 215.0 for
                    // 38000517.
                    m_GodData7000342.Add(new COprate()
                    {
                        oprate = E_Oprate.MonsterSling,
                        arrParas = new string[9] { "4", "38000515", "37005531", "211.3", "212.5", "254.0" ,"0","0","0"}
                    });

                    // All three rotation values are zero, so 38000515 is turned to rotation 0, 0,
                    // 0 right after its sling.
                    m_GodData7000342.Add(new COprate()
                    {
                        oprate = E_Oprate.SpriteRotation,
                        arrParas = new string[5] { "4", "38000515", "0", "0", "0" }
                    });
                    
                    // Delays are in the same unit as the other Delay entries; the longest one here
                    // is 1000.
                    m_GodData7000342.Add(new COprate()
                    {
                        oprate = E_Oprate.Delay,
                        arrParas = new string[1] { "500" }
                    });
                  
                    // The sound again targets "1","1", as in GodData7000341. It is followed by a
                    // single line from 38000517 with a last value of "2".
                    m_GodData7000342.Add(new COprate()
                    {
                        oprate = E_Oprate.Add2DSoundEffect,
                        arrParas = new string[] { "1", "1","91901510" }
                    });
                    
                    m_GodData7000342.Add(new COprate()
                    {
                        oprate = E_Oprate.Talk,
                        arrParas = new string[] { "2", "38000517", CTools.GetTextByStrID(90001329), "2" }

                    });

                    m_GodData7000342.Add(new COprate()
                      {
                          oprate = E_Oprate.MoveToEndSetRotation,
                          arrParas = new string[9] { "4", "38000517", "212.6", "81.2", "0","0","0","0","0" }
                      });

                    
                   
                    m_GodData7000342.Add(new COprate()
                    {
                        oprate = E_Oprate.MonsterSling,
                        arrParas = new string[9] { "4", "38000517", "37005531", "215.0", "212.5", "254.0","0","0" ,"0"}
                    });
                  
                    // The 1000 wait after the second sling is twice the 500 after the first.
                    m_GodData7000342.Add(new COprate()
                    {
                        oprate = E_Oprate.Delay,
                        arrParas = new string[1] { "1000" }
                    });
                    
                    m_GodData7000342.Add(new COprate()
                    {
                        oprate = E_Oprate.MoveToEndSetRotation,
                        arrParas = new string[9] { "1", "1", "212.6", "81.2","0" ,"0" ,"0","0","0"}
                    });

                    // PlayerSlingStart is queued before the mechanism switches and PlayerSling
                    // after them, so every OrganSwitch below falls between the two.
                    m_GodData7000342.Add(new COprate()
                    {
                        oprate = E_Oprate.PlayerSlingStart,
                        arrParas = new string[] { "1" }

                    });
                    // UI 1006 is closed while the mechanisms switch and is opened again near the
                    // end of this list.
                    m_GodData7000342.Add(new COprate()
                    {
                        oprate = E_Oprate.CloseUI,
                        arrParas = new string[] { "1006" }

                    });
                    
                    // The OrganSwitch entries run in a fixed order with delays between them.
                    // Reordering them changes the order in which the mechanisms are seen to
                    // switch.
                    m_GodData7000342.Add(new COprate()
                    {
                        oprate = E_Oprate.OrganSwitch,
                        arrParas = new string[] { "37005859", "2" ,"1"}

                    });
                  
                    m_GodData7000342.Add(new COprate()
                    {
                        oprate = E_Oprate.Delay,
                        arrParas = new string[1] { "500" }
                    });
                   
                    m_GodData7000342.Add(new COprate()
                    {
                        oprate = E_Oprate.OrganSwitch,
                        arrParas = new string[] { "37005830", "2","1" }

                    });
                    // 37005830 and 37005829 switch back to back with no delay between them.
                    // 37005829 is the only switch in this list given "3" instead of "2".
                    m_GodData7000342.Add(new COprate()
                        {
                            oprate = E_Oprate.OrganSwitch,
                            arrParas = new string[] { "37005829", "3","1" }

                        });
                   
                    m_GodData7000342.Add(new COprate()
                    {
                        oprate = E_Oprate.Delay,
                        arrParas = new string[1] { "1000" }
                    });
                     m_GodData7000342.Add(new COprate()
                        {
                            oprate = E_Oprate.OrganSwitch,
                            arrParas = new string[] { "37005831", "2","1" }

                        });
                    
                    m_GodData7000342.Add(new COprate()
                    {
                        oprate = E_Oprate.Delay,
                        arrParas = new string[1] { "1000" }
                    });
                   
                    m_GodData7000342.Add(new COprate()
                        {
                            oprate = E_Oprate.OrganSwitch,
                            arrParas = new string[] { "37005832", "2","1" }

                        });
                   
                    // Counting this one, the waits between the first switch and the last add up to
                    // 3500: 500, 1000, 1000 and 1000.
                    m_GodData7000342.Add(new COprate()
                    {
                        oprate = E_Oprate.Delay,
                        arrParas = new string[1] { "1000" }
                    });
                   
                    m_GodData7000342.Add(new COprate()
                        {
                            oprate = E_Oprate.OrganSwitch,
                            arrParas = new string[] { "37005840", "2","1" }

                        });
                 
                    m_GodData7000342.Add(new COprate()
                    {
                        oprate = E_Oprate.PlayerSling,
                        arrParas = new string[] { "1" }
                    });
                  
                    // The player moves far in z, from 81.2 to 245.2, using the ten-value form with
                    // "1" as both of the last two values.
                    m_GodData7000342.Add(new COprate()
                    {
                        oprate = E_Oprate.MoveToEndSetRotation,
                        arrParas = new string[10] { "1", "1", "211.7", "245.2", "0", "0", "0", "0", "1", "1" }
                    });
                   
                    // PlayerSpeel is queued right after the long move and before UI 1006 is opened
                    // again.
                    m_GodData7000342.Add(new COprate()
                    {
                        oprate = E_Oprate.PlayerSpeel,
                        arrParas = new string[] { "1" }
                    });
                  
                    m_GodData7000342.Add(new COprate()
                    {
                        oprate = E_Oprate.OpenUI,
                        arrParas = new string[] { "1006" }

                    });

                    m_GodData7000342.Add(new COprate()
                    {
                        oprate = E_Oprate.SubmitTask,
                        arrParas = new string[] { "7000342" }

                    });
                }
                return m_GodData7000342;
            }
        }
        List<COprate> m_GodData7000100;
        /// <summary>
        /// Every read after the first returns the same one-entry list, which only reports 7000100.
        /// </summary>
        public List<COprate> GodData7000100
        {
            get
            {
                if (m_GodData7000100 == null)
                {
                    m_GodData7000100 = new List<COprate>();
                    m_GodData7000100.Add(new COprate()
                    {
                        oprate = E_Oprate.SubmitTask,
                        arrParas = new string[] { "7000100" }

                    });
                }
                return m_GodData7000100;
            }
        }
//        GodData7000102
        List<COprate> m_GodData7000102;
        /// <summary>
        /// The opening scene of 7000102: scene colour, camera, walk in, dialogue, then control
        /// returns to the player.
        /// </summary>
        public List<COprate> GodData7000102
        {
            get
            {
                if (m_GodData7000102 == null)
                {
                    m_GodData7000102 = new List<COprate>();
                    // The scene colour is set before any camera or character step in this list.
                    this.m_GodData7000102.Add(new COprate()
                    {
                        oprate = E_Oprate.SetSceneColour,
                        arrParas = new string[] { "6", "19", "16", "255" }

                    });
                    m_GodData7000102.Add(new COprate()
                    {
                        oprate = E_Oprate.CameraAnimationTwo,
                        arrParas = new string[] { "95.42", "5.82", "64.2", "0", "2", "38.9", "0", "0", "2500","-1","500","2","1"}

                    });
                    // The speed goes back to 150 here. GodData7000342 raised both companions to
                    // 400, so without this entry the walk below would run at that speed.
                    m_GodData7000102.Add(new COprate()
                       {
                           oprate = E_Oprate.SpriteSpeed,
                           arrParas = new string[6] { "4", "38000515", "150", "4", "38000517", "150" }
                       });
                    
                    m_GodData7000102.Add(new COprate()
                    {
                        oprate = E_Oprate.SpritePlay,
                        arrParas = new string[3] { "4", "38000517", "stand" }
                    });

                    m_GodData7000102.Add(new COprate()
                    {
                        oprate = E_Oprate.SpritePlay,
                        arrParas = new string[3] { "4", "38000515", "stand" }
                    });
                   
                    // This second camera entry has "1" as its eighth value and "12000" as its
                    // ninth, where the first has "0" and "2500".
                    m_GodData7000102.Add(new COprate()
                    {
                        oprate = E_Oprate.CameraAnimationTwo,
                        arrParas = new string[] { "95.42", "5.82", "80.3", "0", "2", "38.9", "0", "1", "12000","0","500","2","1"}

                    });

                    // The coordinates here are built from the X/Y offsets. For example, 107.4 +
                    // 104.1 = 211.5 and 98 + 170.8 = 268.8. They are turned into strings with
                    // ToString with the invariant culture, so the decimal separator is always a point.
                    m_GodData7000102.Add(new COprate()
                      {
                          oprate = E_Oprate.MoveToEndSetRotation,
                          arrParas = new string[10] { "4", "38000515",(107.4f+X).ToString (CultureInfo.InvariantCulture),(98+Y).ToString (CultureInfo.InvariantCulture) , "0","0" ,"0" ,"0","0","1"}
                      });
                      m_GodData7000102.Add(new COprate()
                      {
                          oprate = E_Oprate.MoveToEndSetRotation,
                          arrParas = new string[10] { "4", "38000517", (110.3f + X).ToString(CultureInfo.InvariantCulture), (97.2f + Y).ToString(CultureInfo.InvariantCulture), "0", "0", "0", "0", "0", "1" }
                      });
                      m_GodData7000102.Add(new COprate()
                      {
                          oprate = E_Oprate.MoveToEndSetRotation,
                          arrParas = new string[10] { "1", "1", (108.8f + X).ToString(CultureInfo.InvariantCulture), (97.6f + Y).ToString(CultureInfo.InvariantCulture), "0", "0", "0", "0","1","1"}
                      });

                     // Walk is queued after all three moves here. In the opening list it comes
                     // before them.
                     m_GodData7000102.Add(new COprate()
                      {
                          oprate = E_Oprate.SpritePlay,
                          arrParas = new string[3] { "1", "1", "walk" }
                      });

                    m_GodData7000102.Add(new COprate()
                     {
                         oprate = E_Oprate.Add2DSoundEffect,
                         arrParas = new string[3] { "1", "1","91901511"}
                     });

                    // Two Talk lines from 38000517 follow this one sound. The second line, with
                    // duration "4", has no sound of its own.
                    m_GodData7000102.Add(new COprate()
                     {
                         oprate = E_Oprate.Talk,
                         arrParas = new string[4] { "2", "38000517", CTools.GetTextByStrID(90001330), "3" }

                     });
                     m_GodData7000102.Add(new COprate()
                 {
                     oprate = E_Oprate.Talk,
                     arrParas = new string[4] { "2", "38000517", CTools.GetTextByStrID(90001331), "4" }

                 });

                     m_GodData7000102.Add(new COprate()
                    {
                        oprate = E_Oprate.Add2DSoundEffect,
                        arrParas = new string[3] { "1", "1","91901465"}
                    });

                     m_GodData7000102.Add(new COprate()
                         {
                             oprate = E_Oprate.Talk,
                             arrParas = new string[4] { "2", "38000515", CTools.GetTextByStrID(90001332), "5" }

                         });
                     // From here on the sound target is the companion itself, type "4" with its
                     // id, instead of "1","1".
                     m_GodData7000102.Add(new COprate()
                     {
                         oprate = E_Oprate.Add2DSoundEffect,
                         arrParas = new string[3] { "4", "38000517", "91901512" }

                     });
                     m_GodData7000102.Add(new COprate()
                            {
                                oprate = E_Oprate.Talk,
                                arrParas = new string[4] { "2", "38000517", CTools.GetTextByStrID(90001333), "5" }

                            });

                     m_GodData7000102.Add(new COprate()
                   {
                       oprate = E_Oprate.Add2DSoundEffect,
                       arrParas = new string[3] { "4", "38000515", "91901235" }

                   });
                     // A Talk entry with "0" as its last value ends this dialogue run; several
                     // other lines in this file also end with "0".
                     m_GodData7000102.Add(new COprate()
                    {
                        oprate = E_Oprate.Talk,
                        arrParas = new string[4] { "2", "38000515", CTools.GetTextByStrID(90001334), "0" }

                    });

                     // The speed is raised to 499 before the submit. That is more than the 400
                     // used in GodData7000342.
                     m_GodData7000102.Add(new COprate()
                       {
                           oprate = E_Oprate.SpriteSpeed,
                           arrParas = new string[6] { "4", "38000515", "499", "4", "38000517", "499" }
                       });
                    // The task is submitted before the closing camera, input and guide steps.
                    // Those steps are still queued after it in the same list.
                    m_GodData7000102.Add(new COprate()
                    {
                        oprate = E_Oprate.SubmitTask,
                        arrParas = new string[] { "7000102" }

                    });
                   
                    // This camera entry has 12 parameters instead of 13. The final value is absent
                    // here, as in several other lists.
                    m_GodData7000102.Add(new COprate()
                    {
                        oprate = E_Oprate.CameraAnimationTwo,
                        arrParas = new string[12] { "95.42", "5.82", "80.3", "0", "2", "38.9", "0","0","0","0","500","2" }

                    });
                  
                    // This entry gives WSAD movement the "1" that the opening list held back with
                    // "0".
                    m_GodData7000102.Add(new COprate()
                    {
                        oprate = E_Oprate.MoveWSADKey,
                        arrParas = new string[1] { "1" }

                    });
                    // HideTheJoystick gets "1" right after movement is given back.
                    m_GodData7000102.Add(new COprate()
                    {
                        oprate = E_Oprate.HideTheJoystick,
                        arrParas = new string[1] { "1" }

                    });

                    m_GodData7000102.Add(new COprate()
                    {
                        oprate = E_Oprate.Add2DSoundEffect,
                        arrParas = new string[] { "4", "38000515",  "91900747" }

                    });
                    // The guide parameter is a single string with its own separators and is passed
                    // through unchanged.
                    m_GodData7000102.Add(new COprate()
                    {
                        oprate = E_Oprate.NoviceGuide,
                        arrParas = new string[1] { "CaoZuoYaoGan,100600,0$0$0:1:1:154:154$0$1," }

                    });
                    // This MoveTo has eight values: two targets of four values each, with no
                    // trailing "1". The MoveTo in GodData7000103 has nine values and adds one.
                    m_GodData7000102.Add(new COprate()
                    {
                        oprate = E_Oprate.MoveTo,
                        arrParas = new string[8] { "4", "38000517", "215.5", "277.9", "4", "38000515", "211.8", "279.1" }

                    });
                   
                }
                return m_GodData7000102;
            }
        }
//        GodData7000103
        List<COprate> m_GodData7000103;
        /// <summary>
        /// A single move that sends both companions. A trailing "1" follows the two targets. The
        /// literal 118.9 is a double, so Y is widened to double for that sum.
        /// </summary>
        public List<COprate> GodData7000103
        {
            get
            {
                if (m_GodData7000103 == null)
                {
                    m_GodData7000103 = new List<COprate>();
                    // (118.9+Y) is summed in double from Y's float value of about 170.80000305.
                    // Its text can therefore carry extra digits, roughly 289.70000305, while the
                    // float sums beside it are formatted from float values.
                    m_GodData7000103.Add(new COprate()
                    {
                        oprate = E_Oprate.MoveTo,
                        arrParas = new string[] { "4", "38000517", (111.5f+X).ToString(CultureInfo.InvariantCulture) , (118.9+Y).ToString(CultureInfo.InvariantCulture) ,"4", "38000515",(107+X).ToString (CultureInfo.InvariantCulture),(119.2f+Y).ToString (CultureInfo.InvariantCulture),"1" }

                    });
                }
                return m_GodData7000103;
            }
        }
//        GodData7000104
        List<COprate> m_GodData7000104;
        public List<COprate> GodData7000104
        {
            get
            {
                if (m_GodData7000104 == null)
                {
                    m_GodData7000104 = new List<COprate>();
                    // The speed of 499 set in GodData7000102 is set again, so this list does not
                    // depend on that one having run.
                    m_GodData7000104.Add(new COprate()
                    {
                        oprate = E_Oprate.SpriteSpeed,
                        arrParas = new string[6] { "4", "38000515", "499", "4", "38000517", "499" }
                    });

                    // The fourth camera value is "6000" here. Most camera entries use "0" there,
                    // and the one in GodData7000110 uses "5000".
                    m_GodData7000104.Add(new COprate()
                    {
                        oprate = E_Oprate.CameraAnimationTwo,
                        arrParas = new string[13] { "102.84","5.78","119.66","6000","2","23.31","-45","1","7000" ,"0","500","2","1"}

                    });
                    // Worked values: 107.5 + 104.1 is about 211.6 and 135.5 + 170.8 is about
                    // 306.3. These are double sums, so the text can show float digits from X and
                    // Y.
                    m_GodData7000104.Add(new COprate()
                    {
                        oprate = E_Oprate.MoveToEndSetRotation,
                        arrParas = new string[10] { "4", "38000515", (107.5+X).ToString (CultureInfo.InvariantCulture), (135.5+Y).ToString (CultureInfo.InvariantCulture), "0", "0","0","1","0","1" }

                    });
                    m_GodData7000104.Add(new COprate()
                    {
                        oprate = E_Oprate.MoveToEndSetRotation,
                        arrParas = new string[10] { "4", "38000517", (110.6+X).ToString (CultureInfo.InvariantCulture),(138.6+Y).ToString (CultureInfo.InvariantCulture), "0", "0" ,"0","1","0","1"}

                    });
                    
                    // The player's target, 213.2 and 306.5, is a literal, while the companions'
                    // targets come from X and Y. Changing X or Y moves only the companions.
                    m_GodData7000104.Add(new COprate()
                    {
                        oprate = E_Oprate.MoveToEndSetRotation,
                        arrParas = new string[10] { "1", "1", "213.2", "306.5", "0", "0","0","1","0","1" }

                    });

                    m_GodData7000104.Add(new COprate()
                    {
                        oprate = E_Oprate.Add2DSoundEffect,
                        arrParas = new string[3] { "4", "38000515", "91900793" }

                    });
                    m_GodData7000104.Add(new COprate()
                    {
                        oprate = E_Oprate.Talk,
                        arrParas = new string[4] { "2", "38000515", CTools.GetTextByStrID(90001335), "2" }

                    });
                    m_GodData7000104.Add(new COprate()
                    {
                        oprate = E_Oprate.Add2DSoundEffect,
                        arrParas = new string[3] { "4", "38000517", "91900806" }

                    });
                    // This Talk ends with "0", and the 4500 delay right after it holds the list
                    // while the line plays.
                    m_GodData7000104.Add(new COprate()
                    {
                        oprate = E_Oprate.Talk,
                        arrParas = new string[4] { "2", "38000517", CTools.GetTextByStrID(90001336), "0" }

                    });
                    // The 4500 delay lets the previous line play out before the knock animation
                    // and the next line start.
                    m_GodData7000104.Add(new COprate()
                    {
                        oprate = E_Oprate.Delay,
                        arrParas = new string[] { "4500" }

                    });
                    m_GodData7000104.Add(new COprate()
                        {
                            oprate = E_Oprate.Add2DSoundEffect,
                            arrParas = new string[3] { "4", "38000517", "91901513" }

                        });
                    m_GodData7000104.Add(new COprate()
                             {
                                 oprate = E_Oprate.SpritePlay,
                                 arrParas = new string[3] { "4", "38000517", "knock" }

                             });
                    // The last Talk has "1.5" as its last value, and the 2500 delay after it
                    // closes the list. No SubmitTask follows, so this list reports no step itself.
                    m_GodData7000104.Add(new COprate()
                    {
                        oprate = E_Oprate.Talk,
                        arrParas = new string[4] { "2", "38000517", CTools.GetTextByStrID(90001337), "1.5" }

                    });
                    m_GodData7000104.Add(new COprate()
                    {
                        oprate = E_Oprate.Delay,
                        arrParas = new string[] { "2500" }

                    });
                }
                return m_GodData7000104;
            }
        }
        //        GodData7000105
        List<COprate> m_GodData7000105;
        public List<COprate> GodData7000105
        {
            get
            {
                if (m_GodData7000105 == null)
                {
                    m_GodData7000105 = new List<COprate>();
                    // 38000515 is set to stand02, which is used only here.
                    m_GodData7000105.Add(new COprate()
                    {
                        oprate = E_Oprate.SpritePlay,
                        arrParas = new string[3] { "4", "38000515", "stand02" }

                    });
                    m_GodData7000105.Add(new COprate()
                              {
                                  oprate = E_Oprate.Add2DSoundEffect,
                                  arrParas = new string[3] { "4", "38000515", "91900511" }

                              });
                    m_GodData7000105.Add(new COprate()
                    {
                        oprate = E_Oprate.Talk,
                        arrParas = new string[4] { "2", "38000515", CTools.GetTextByStrID(90001338), "0" }

                    });
                    // This list submits 7000106, not its own number, and then keeps running a
                    // delay and a move after the submit.
                    m_GodData7000105.Add(new COprate()
                    {
                        oprate = E_Oprate.SubmitTask,
                        arrParas = new string[1] { "7000106" }
                    });
                    m_GodData7000105.Add(new COprate()
                    {
                        oprate = E_Oprate.Delay,
                        arrParas = new string[] { "3000" }

                    });
                    // After the 3000 wait the player moves to 212.8, 309.4, close to the 213.2,
                    // 306.5 where GodData7000104 left it.
                    m_GodData7000105.Add(new COprate()
                      {
                          oprate = E_Oprate.MoveToEndSetRotation,
                          arrParas = new string[10] { "1", "1", "212.8", "309.4", "0", "0","0","1","0","1" }

                      });
                }
                return m_GodData7000105;
            }
        }
        //        GodData7000106
        List<COprate> m_GodData7000106;
        public List<COprate> GodData7000106
        {
            get
            {
                if (m_GodData7000106 == null)
                {
                    m_GodData7000106 = new List<COprate>();
                    // The mechanism 37005222 is put in state 2 while the scripts are hidden, and
                    // in state 3 after the camera pass, just before they are shown again.
                    m_GodData7000106.Add(new COprate()
                    {
                        oprate = E_Oprate.OrganState,
                        arrParas = new string[3] { "37005222","2" ,"1"}

                    });
                    // Both companions are set to stand before the scripts are hidden, so they hold
                    // that pose during the camera pass.
                    m_GodData7000106.Add(new COprate()
                           {
                               oprate = E_Oprate.SpritePlay,
                               arrParas = new string[3] { "4", "38000517" ,"stand"}

                           });
                    m_GodData7000106.Add(new COprate()
                    {
                        oprate = E_Oprate.SpritePlay,
                        arrParas = new string[3] { "4", "38000515","stand" }

                    });

                    // HideScript with "0" is applied to both companions and the player before the
                    // camera moves. The matching "1" entries at the end restore them, so both
                    // blocks must stay paired.
                    m_GodData7000106.Add(new COprate()
                      {
                          oprate = E_Oprate.HideScript,
                          arrParas = new string[3] { "4", "38000515","0" }

                      });

                    m_GodData7000106.Add(new COprate()
                      {
                          oprate = E_Oprate.HideScript,
                          arrParas = new string[3] { "4", "38000517","0" }

                      });
                    // Here the player target is written "1","0", while the player entries in the
                    // other lists use "1","1". The matching show entry at the end uses the same
                    // "1","0".
                    m_GodData7000106.Add(new COprate()
                      {
                          oprate = E_Oprate.HideScript,
                          arrParas = new string[3] { "1", "0","0" }

                      });
                    // Both camera entries in this list have twelve values. The first has "0" and
                    // "1000" as its eighth and ninth values, the second "1" and "13000".
                    m_GodData7000106.Add(new COprate()
                     {
                         oprate = E_Oprate.CameraAnimationTwo,
                         arrParas = new string[12] { "97.71", "2.86", "120.28", "0", "0", "-4", "-5","0","1000","-1","500","2" }

                     });
                    m_GodData7000106.Add(new COprate()
                     {
                         oprate = E_Oprate.CameraAnimationTwo,
                         arrParas = new string[12] { "96.37", "3.34", "121.17", "0", "0", "0", "0", "1","13000","-1","500","2" }

                     });
                   
                    m_GodData7000106.Add(new COprate()
                    {
                        oprate = E_Oprate.OrganState,
                        arrParas = new string[3] { "37005222", "3", "1" }

                    });
                    m_GodData7000106.Add(new COprate()
                           {
                               oprate = E_Oprate.HideScript,
                               arrParas = new string[3] { "4", "38000515","1" }

                           });
                    m_GodData7000106.Add(new COprate()
                    {
                        oprate = E_Oprate.HideScript,
                        arrParas = new string[3] { "4", "38000517","1" }

                    });
                    m_GodData7000106.Add(new COprate()
                    {
                        oprate = E_Oprate.HideScript,
                        arrParas = new string[3] { "1", "0","1" }

                    });
                   
                }
                return m_GodData7000106;
            }
        }
            //        GodData7000107
        List<COprate> m_GodData7000107;
        public  List<COprate> GodData7000107
        {
            get
            {
                if (m_GodData7000107 == null)
                {
                    m_GodData7000107 = new List<COprate>();


                    // The speed is set to 400 before the moves below. That is lower than the 499
                    // set by GodData7000102 and GodData7000104.
                    m_GodData7000107.Add (new COprate()
                     {
                         oprate = E_Oprate.SpriteSpeed,
                         arrParas = new string[6] { "4", "38000515", "400", "4", "38000517", "400" }
                     });
                    m_GodData7000107.Add(new COprate()
                    {
                        oprate = E_Oprate.CameraAnimationTwo,
                        arrParas = new string[13] { "97.03", "2.99", "117.82", "0", "0", "0", "0","0","1000","-1","500","2","1" }

                    });
                    // The second target is the player, "1","1". Worked: 106.5 + 104.1 is about
                    // 210.6 and 159.2 + 170.8 is about 330.0, summed in double.
                    m_GodData7000107.Add(new COprate()
                   {
                       oprate = E_Oprate.MoveTo,
                       arrParas = new string[9] { "4", "38000515", (106.5 + X).ToString(CultureInfo.InvariantCulture), (159.2 + Y).ToString(CultureInfo.InvariantCulture), "1", "1", (108.5 + X).ToString(CultureInfo.InvariantCulture), (162.8 + Y).ToString(CultureInfo.InvariantCulture), "1" }
                   });
                    
                    // 38000517 is moved on its own to the literal point 208.9, 332.2, using the
                    // ten-value form.
                    m_GodData7000107.Add(new COprate()
                    {
                        oprate = E_Oprate.MoveToEndSetRotation,
                        arrParas = new string[10] { "4", "38000517", "208.9", "332.2", "0", "0","0","1" ,"0","1"}

                    });
                    // The last value is an empty string here, where other 13-value camera entries
                    // use "1".
                    m_GodData7000107.Add(new COprate()
                    {
                        oprate = E_Oprate.CameraAnimationTwo,
                        arrParas = new string[13] { "97.03", "2.99", "140.11", "0", "0", "0","0","1","8500","-1","500","2","" }

                    });
                    m_GodData7000107.Add(new COprate()
                    {
                        oprate = E_Oprate.Add2DSoundEffect,
                        arrParas = new string[3] { "4", "38000517", "91900600" }

                    });
                    m_GodData7000107.Add(new COprate()
                    {
                        oprate = E_Oprate.Talk,
                        arrParas = new string[4] { "2", "38000517", CTools.GetTextByStrID(90001339), "5.5" }

                    });
                    m_GodData7000107.Add(new COprate()
                    {
                        oprate = E_Oprate.Delay,
                        arrParas = new string[1] { "3000" }
                    });
                    // This list submits 7000110.
                    m_GodData7000107.Add(new COprate()
                    {
                        oprate = E_Oprate.SubmitTask,
                        arrParas = new string[] { "7000110" }

                    });
                }
                return m_GodData7000107;
            }
        }
        //        GodData7000110
        List<COprate> m_GodData7000110;
        public List<COprate> GodData7000110
        {
            get
            {
                if (m_GodData7000110 == null)
                {
                    m_GodData7000110 = new List<COprate>();
                    // The fourth value is "5000" here, one of the few camera entries not using "0"
                    // there.
                    m_GodData7000110.Add(new COprate()
                    {
                        oprate = E_Oprate.CameraAnimationTwo,
                        arrParas = new string[] { "96.42", "3.1", "145.6", "5000", "0", "20.6", "-43.89658", "0", "3000","0","500","2","1"}

                    });
                    m_GodData7000110.Add(new COprate()
                            {
                                oprate = E_Oprate.SpritePlay,
                                arrParas = new string[3] { "4", "38000517", "kaijiguan" }

                            });
                    // 37005229 gets "2" here and "3" after the first line of dialogue. The
                    // kaijiguan animation and that line fall between the two switches.
                    m_GodData7000110.Add(new COprate()
                      {
                          oprate = E_Oprate.OrganSwitch,
                          arrParas = new string[3] { "37005229", "2","1" }

                      });
                    m_GodData7000110.Add(new COprate()
                    {
                        oprate = E_Oprate.Delay,
                        arrParas = new string[1] { "500" }
                    });

                    m_GodData7000110.Add(new COprate()
                    {
                        oprate = E_Oprate.Add2DSoundEffect,
                        arrParas = new string[3] { "4", "38000517", "91900603" }

                    });
                    m_GodData7000110.Add(new COprate()
                    {
                        oprate = E_Oprate.Talk,
                        arrParas = new string[4] { "2", "38000517", CTools.GetTextByStrID(90001340), "3" }

                    });
                    m_GodData7000110.Add(new COprate()
                    {
                        oprate = E_Oprate.OrganSwitch,
                        arrParas = new string[3] { "37005229", "3","1" }

                    });
                    // 38000517 is set back to stand after the second switch, ending its kaijiguan
                    // animation.
                    m_GodData7000110.Add(new COprate()
                    {
                        oprate = E_Oprate.SpritePlay,
                        arrParas = new string[3] { "4", "38000517", "stand" }

                    });
                    m_GodData7000110.Add(new COprate()
                    {
                        oprate = E_Oprate.Add2DSoundEffect,
                        arrParas = new string[3] { "4", "38000517", "91900604" }

                    });
                    m_GodData7000110.Add(new COprate()
                           {
                               oprate = E_Oprate.Talk,
                               arrParas = new string[4] { "2", "38000517", CTools.GetTextByStrID(90001341), "2" }

                           });
                    m_GodData7000110.Add(new COprate()
                               {
                                   oprate = E_Oprate.Add2DSoundEffect,
                                   arrParas = new string[3] { "4", "38000515", "91900501" }

                               });
                    // This Talk ends with "0", and the submit of 7000111 follows it immediately.
                    m_GodData7000110.Add(new COprate()
                        {
                            oprate = E_Oprate.Talk,
                            arrParas = new string[4] { "2", "38000515", CTools.GetTextByStrID(90001342), "0" }

                        });
                    m_GodData7000110.Add(new COprate()
                    {
                        oprate = E_Oprate.SubmitTask,
                        arrParas = new string[] { "7000111" }

                    });
                }
                return m_GodData7000110;
            }
        }
        //        GodData7000111
        List<COprate> m_GodData7000111;
        public List<COprate> GodData7000111
        {
            get
            {
                if (m_GodData7000111 == null)
                {
                    m_GodData7000111 = new List<COprate>();
                    // 37005235 is set to state 2 before anything else in this list.
                    m_GodData7000111.Add(new COprate()
                    {
                        oprate = E_Oprate.OrganState,
                        arrParas = new string[3] { "37005235","2","1" }

                    });
                    // The task is submitted second, right after the state change, so the camera
                    // and animation that follow run after the step is already reported.
                    m_GodData7000111.Add(new COprate()
                              {
                                  oprate = E_Oprate.SubmitTask,
                                  arrParas = new string[1] { "7000112" }

                              });
                    // This twelve-value camera entry has "2000" as its eleventh value, where most
                    // others use "500" or "0".
                    m_GodData7000111.Add(new COprate()
                        {
                            oprate = E_Oprate.CameraAnimationTwo,
                            arrParas = new string[12] { "103.3", "4.68", "143.34", "0", "2", "22.18",
                                "-5.5", "0", "0","-1","2000","2" }

                        });
                    m_GodData7000111.Add(new COprate()
                    {
                        oprate = E_Oprate.SpritePlay,
                        arrParas = new string[3] { "1", "1", "kaijiguan" }

                    });
                    // The player is placed directly and then rotated, before the 3500 wait that
                    // covers the kaijiguan animation.
                    m_GodData7000111.Add(new COprate()
                      {
                          oprate = E_Oprate.DirectPullPosition,
                          arrParas = new string[5] { "1", "1", "218.2", "212.3","332.1" }

                      });
                    m_GodData7000111.Add(new COprate()
                    {
                        oprate = E_Oprate.SpriteRotation,
                        arrParas = new string[5] { "1", "1", "0","11.7", "0" }

                    });
                    m_GodData7000111.Add(new COprate()
                        {
                            oprate = E_Oprate.Delay,
                            arrParas = new string[1] { "3500" }

                        });
                    // The player returns to stand after the 3500 wait, and a further 1500 closes
                    // the list.
                    m_GodData7000111.Add(new COprate()
                    {
                        oprate = E_Oprate.SpritePlay,
                        arrParas = new string[3] { "1", "1", "stand" }

                    });



                    m_GodData7000111.Add(new COprate()
                        {
                            oprate = E_Oprate.Delay,
                            arrParas = new string[1] { "1500" }

                        });
                  
                }
                return m_GodData7000111;
            }
        }
        //        GodData7000112
        List<COprate> m_GodData7000112;
        public List<COprate> GodData7000112
        {
            get
            {
                if (m_GodData7000112 == null)
                {
                    m_GodData7000112 = new List<COprate>();
                 
                    // The movie takes a second value here, "1", where the opening movie passes
                    // only its id.
                    m_GodData7000112.Add(new COprate()
                        {
                            oprate = E_Oprate.PlayMovie,
                            arrParas = new string[2] { "91900782", "1" }

                        });
                    // This camera entry also has twelve values, with "2000" as its eleventh.
                    m_GodData7000112.Add(new COprate()
                        {
                            oprate = E_Oprate.CameraAnimationTwo,
                            arrParas = new string[12] { "103.87", "1.96", "146.51", "0", "2", "13.59", "-45", "0", "0","0","2000","2" }

                        });

                    // All three characters are placed directly at the same height, 212.5, so the
                    // next step starts from known positions.
                    m_GodData7000112.Add(new COprate()
                        {
                            oprate = E_Oprate.DirectPullPosition,
                            arrParas = new string[5] { "4", "38000517", "213.9", "212.5", "336.0" }

                        });
                    m_GodData7000112.Add(new COprate()
                    {
                        oprate = E_Oprate.DirectPullPosition,
                        arrParas = new string[5] { "4", "38000515", "211.9", "212.5", "337.8" }

                    });
                    m_GodData7000112.Add(new COprate()
                    {
                        oprate = E_Oprate.DirectPullPosition,
                        arrParas = new string[5] { "1", "1", "215.9", "212.5", "336.6" }

                    });
                    
                    // The submit is queued only after all three positions have been set.
                    m_GodData7000112.Add(new COprate()
                        {
                            oprate = E_Oprate.SubmitTask,
                            arrParas = new string[1] { "7000113" }

                        });
                }
                return m_GodData7000112;
            }
        }
        //        GodData7000113
        List<COprate> m_GodData7000113;
        public List<COprate> GodData7000113
        {
            get
            {
                if (m_GodData7000113 == null)
                {
                    m_GodData7000113 = new List<COprate>();
                    // Its only entry submits 7000114.
                    m_GodData7000113.Add(new COprate()
                        {
                            oprate = E_Oprate.SubmitTask,
                            arrParas = new string[1] { "7000114" }

                        });
                }
                return m_GodData7000113;
            }
        }
        //        GodData7000114
        List<COprate> m_GodData7000114;
        /// <summary>
        /// This list is always empty, so queuing it adds nothing.
        /// </summary>
        public List<COprate> GodData7000114
        {
            get
            {
                if (m_GodData7000114 == null)
                {
                    // The list is created empty and nothing is ever added to it.
                    m_GodData7000114 = new List<COprate>();
                }
                return m_GodData7000114;
            }
        }
        //--------------//
        //7000285==
        List<COprate> m_GodData7000285;
        public List<COprate> GodData7000285
        {
            get
            {
                if (m_GodData7000285 == null)
                {
                    m_GodData7000285 = new List<COprate>();
                 
                    // The sound and Talk come before the moves, so 38000517's line is queued
                    // before anyone walks.
                    m_GodData7000285.Add(new COprate()
                    {
                        oprate = E_Oprate.Add2DSoundEffect,
                        arrParas = new string[3] { "4", "38000517", "91900615" }

                    });
                    m_GodData7000285.Add(new COprate()
                    {
                        oprate = E_Oprate.Talk,
                        arrParas = new string[4] { "2", "38000517", CTools.GetTextByStrID(90001343), "2" }

                    });
                    // The first five-value MoveTo: a single target with a trailing "1".
                    m_GodData7000285.Add(new COprate()
                     {
                         oprate = E_Oprate.MoveTo,
                         arrParas = new string[5] { "4", "38000515", (106.5 + X).ToString(CultureInfo.InvariantCulture), (179.2 + Y).ToString(CultureInfo.InvariantCulture), "1" }
                     });
                    // Worked: 110.8 + 104.1 is about 214.9 and 175.6 + 170.8 is about 346.4, both
                    // double sums with X and Y widened from float.
                    m_GodData7000285.Add(new COprate()
                      {
                          oprate = E_Oprate.MoveTo,
                          arrParas = new string[5] { "4", "38000517", (110.8 + X).ToString(CultureInfo.InvariantCulture), (175.6 + Y).ToString(CultureInfo.InvariantCulture), "1" }
                      });
                   
                    m_GodData7000285.Add(new COprate()
                     {
                         oprate = E_Oprate.Add2DSoundEffect,
                         arrParas = new string[3] { "4", "38000515", "91900983" }

                     });
                    m_GodData7000285.Add(new COprate()
                     {
                         oprate = E_Oprate.Talk,
                         arrParas = new string[4] { "2", "38000515", CTools.GetTextByStrID(90001344), "4" }

                     });
                    // The submitted id, 7000315, is the one that selects this list in TaskGod.
                    m_GodData7000285.Add(new COprate()
                        {
                            oprate = E_Oprate.SubmitTask,
                            arrParas = new string[1] { "7000315" }

                        });
                }
                return m_GodData7000285;
            }
        }
        //7000340=对话
    
        List<COprate> m_GodData7000286;
        /// <summary>
        /// This list ends by opening UI 1001 with 7000340 and a sound id instead of submitting a
        /// task. That UI is expected to carry the step forward.
        /// </summary>
        public List<COprate> GodData7000286
        {
            get
            {
                if (m_GodData7000286 == null)
                {
                    m_GodData7000286 = new List<COprate>();
                    m_GodData7000286.Add(new COprate()
                       {
                           oprate = E_Oprate.Add2DSoundEffect,
                           arrParas = new string[3] { "4", "38000515", "91900498" }

                       });
                    m_GodData7000286.Add(new COprate()
                    {
                        oprate = E_Oprate.Talk,
                        arrParas = new string[4] { "2", "38000515", CTools.GetTextByStrID(90001345), "3" }

                    });
                    
                    // The sixth values "95" and "-63" are rotation angles for the end of each
                    // move. The same angles are set again by SpriteRotation after the push.
                    m_GodData7000286.Add(new COprate()
                    {
                        oprate = E_Oprate.MoveToEndSetRotation,
                        arrParas = new string[10] { "4", "38000515", "210.2", "357.5", "0","95", "0","1","0","1" }
                    });
                    m_GodData7000286.Add(new COprate()
                    {
                        oprate = E_Oprate.MoveToEndSetRotation,
                        arrParas = new string[10] { "4", "38000517", "216.8", "357.1","0" ,"-63", "0","1","0","1"  }
                    });
                    m_GodData7000286.Add(new COprate()
                          {
                              oprate = E_Oprate.Add2DSoundEffect,
                              arrParas = new string[3] { "4", "38000515", "91901236" }

                          });
                    m_GodData7000286.Add(new COprate()
                    {
                        oprate = E_Oprate.Talk,
                        arrParas = new string[4] { "2", "38000515", CTools.GetTextByStrID(90001346), "3" }

                    });
                    m_GodData7000286.Add(new COprate()
                             {
                                 oprate = E_Oprate.Add2DSoundEffect,
                                 arrParas = new string[3] { "4", "38000517", "91900608" }

                             });
                    m_GodData7000286.Add(new COprate()
                    {
                        oprate = E_Oprate.Talk,
                        arrParas = new string[4] { "2", "38000517", CTools.GetTextByStrID(90001347), "3" }

                    });

                    // The ninth and eleventh camera values are both "0" here, as in the other
                    // camera entries of this list.
                    m_GodData7000286.Add(new COprate()
                      {
                          oprate = E_Oprate.CameraAnimationTwo,
                          arrParas = new string[13] { "102.34", "5.44","168.72","0" ,"0","16.28","-45","0" ,"0","-1","0","2","1"}

                      });
                     // The companions are turned to -23.5 and 7.5 before the push, and back to 95
                     // and -63 after the work animation.
                     m_GodData7000286.Add(new COprate()
                    {
                        oprate = E_Oprate.SpriteRotation,
                        arrParas = new string[5] { "4", "38000515", "0", "-23.5", "0" }

                    });

                     m_GodData7000286.Add(new COprate()
                     {
                         oprate = E_Oprate.SpriteRotation,
                         arrParas = new string[5] { "4", "38000517", "0", "7.5", "0" }

                     });
                    // The player is moved twice in a row. The first move has nine values and the
                    // second has ten.
                    m_GodData7000286.Add(new COprate()
                      {
                          oprate = E_Oprate.MoveToEndSetRotation,
                          arrParas = new string[9] { "1", "1", "218.3", "357.7", "0","-67", "0", "1", "0" }

                      });
                    
                    // Both player moves share the rotation "-67". Only their end point and the
                    // trailing "1" differ.
                    m_GodData7000286.Add(new COprate()
                      {
                          oprate = E_Oprate.MoveToEndSetRotation,
                          arrParas = new string[10] { "1", "1", "216.8", "359.2", "0", "-67", "0", "1", "0", "1" }

                      });
                    // Both companions play push before the switch, and the 6000 wait below covers
                    // it.
                    m_GodData7000286.Add(new COprate()
                    {
                        oprate = E_Oprate.SpritePlay,
                        arrParas = new string[3] { "4", "38000517", "push" }

                    });
                    m_GodData7000286.Add(new COprate()
                    {
                        oprate = E_Oprate.SpritePlay,
                        arrParas = new string[3] { "4", "38000515", "push" }

                    });
                    m_GodData7000286.Add(new COprate()
                    {
                        oprate = E_Oprate.OrganSwitch,
                        arrParas = new string[3] { "37005233", "2","1" }

                    });
                    // The 6000 wait between the switch and the "work" animation gives the pushing
                    // animations time to play.
                    m_GodData7000286.Add(new COprate()
                    {
                        oprate = E_Oprate.Delay,
                        arrParas = new string[1] { "6000" }
                    });
                    // The work animation plays on 37005233, the same id just switched.
                    // GodData7000287 later plays hit and stand02 on it.
                    m_GodData7000286.Add(new COprate()
                    {
                        oprate = E_Oprate.OrganPlayAnimator,
                        arrParas = new string[2] { "37005233", "work"}

                    });
                    m_GodData7000286.Add(new COprate()
                    {
                        oprate = E_Oprate.SpriteRotation,
                        arrParas = new string[5] { "4", "38000515", "0",  "95", "0" }

                    });
                    m_GodData7000286.Add(new COprate()
                    {
                        oprate = E_Oprate.SpriteRotation,
                        arrParas = new string[5] { "4", "38000517", "0", "-63","0" }

                    });
                    // The 3D effect added here is removed again by the first entry of
                    // GodData7000340 with the same three values.
                    m_GodData7000286.Add(new COprate()
                    {
                        oprate = E_Oprate.Add3DEffect,
                        arrParas = new string[3] { "3", "25101", "91101435" }

                    });
                    m_GodData7000286.Add(new COprate()
                    {
                        oprate = E_Oprate.CameraAnimationTwo,
                        arrParas = new string[13] { "101", "5.08" , "176.57"               
                              ,"0" ,"0","25.69","-133.99","0" ,"0","-1","0","2","1"}

                    });
                    m_GodData7000286.Add(new COprate()
                    {
                        oprate = E_Oprate.Add2DSoundEffect,
                        arrParas = new string[3] { "4", "38000517", "91900616" }

                    });
                    m_GodData7000286.Add(new COprate()
                              {
                                  oprate = E_Oprate.Talk,
                                  arrParas = new string[4] { "2", "38000517", CTools.GetTextByStrID(90001348), "3" }

                              });
                    m_GodData7000286.Add(new COprate()
                    {
                        oprate = E_Oprate.Add2DSoundEffect,
                        arrParas = new string[3] { "4", "38000515", "91900795" }

                    });
                    m_GodData7000286.Add(new COprate()
                    {
                        oprate = E_Oprate.Delay,
                        arrParas = new string[1] { "1000" }
                    });
                   
                    // OpenUI takes three values here: the UI id 1001, the quest id 7000340 and a
                    // sound id. The other OpenUI entries pass one or three values.
                    m_GodData7000286.Add(new COprate()
                    {
                        oprate = E_Oprate.OpenUI,
                        arrParas = new string[3] { "1001","7000340","91900074" }

                    });
                }
                return m_GodData7000286;
            }
        }
        //GodData7000340
        List<COprate> m_GodData7000340;
        public List<COprate> GodData7000340
        {
            get
            {
                if (m_GodData7000340 == null)
                {
                    m_GodData7000340 = new List<COprate>();

                   // The values must match the Add3DEffect in GodData7000286 exactly, or the
                   // effect is not removed.
                   m_GodData7000340.Add(new COprate()
                    {
                        oprate = E_Oprate.Remove3DEffect,
                        arrParas = new string[3] { "3","25101", "91101435" }
                    });
                   // UI 1004 is opened with "81000001" and "0". GodData7000287 uses the same
                   // pattern with "81000002".
                   m_GodData7000340.Add(new COprate()
                    {
                        oprate = E_Oprate.OpenUI,
                        arrParas = new string[3] { "1004", "81000001","0" }

                    });
                    // DelayTwo takes a decimal value, "3" here and "4.5" later. Delay, by
                    // contrast, takes whole numbers in the thousands.
                    m_GodData7000340.Add(new COprate()
                        {
                            oprate = E_Oprate.DelayTwo,
                            arrParas = new string[1] {"3"}

                        });
                    // UI 1004 is closed after the three-unit DelayTwo, before the closing line is
                    // queued.
                    m_GodData7000340.Add(new COprate()
                        {
                            oprate = E_Oprate.CloseUI,
                            arrParas = new string[1] { "1004" }

                        });
                    m_GodData7000340.Add(new COprate()
                        {
                            oprate = E_Oprate.Add2DSoundEffect,
                            arrParas = new string[ 3 ] { "4", "38000517" , "91900807"}

                        });
                    m_GodData7000340.Add(new COprate()
                             {
                                 oprate = E_Oprate.Talk,
                                 arrParas = new string[ 4 ] { "2", "38000517", CTools.GetTextByStrID(90001349), "2" }

                             });
                    // This submit of 7000287 comes after the closing line of 38000517.
                    m_GodData7000340.Add(new COprate()
                        {
                            oprate = E_Oprate.SubmitTask,
                            arrParas = new string[1] { "7000287" }

                        });
                    
                }
                return m_GodData7000340;
            }
        }
        //GodData7000287
        List<COprate> m_GodData7000287;
        public List<COprate> GodData7000287
        {
            get
            {
                if (m_GodData7000287 == null)
                {
                    m_GodData7000287 = new List<COprate>();
               
                  // The camera is set before any character is placed, so the placement happens in
                  // that view.
                  m_GodData7000287.Add(new COprate()
                    {
                        oprate = E_Oprate.CameraAnimationTwo,
                        arrParas = new string[13] { "97.88", "4.22","162.8","0" ,"0","10","57.6","0" ,"1000","-1","0","2","1"}

                    });
                   
                
                    // The companions are placed using the X/Y offsets while the player uses fixed
                    // coordinates. The height is fixed at 212.5.
                    m_GodData7000287.Add(new COprate()
                      {
                          oprate = E_Oprate.DirectPullPosition,
                          arrParas = new string[5] { "4", "38000517", (112.9+X).ToString (CultureInfo.InvariantCulture),"212.5", (176.6+Y).ToString (CultureInfo.InvariantCulture) }

                      });
                   
                    // The player's position is literal, while the companions around it use X and
                    // Y. Worked: 112.9 + 104.1 gives about 217.0, and 176.6 + 170.8 gives about
                    // 347.4 for 38000517.
                    m_GodData7000287.Add(new COprate()
                      {
                          oprate = E_Oprate.DirectPullPosition,
                          arrParas = new string[5] { "1", "1", "217.8", "212.5", "351.1" }

                      });
                    m_GodData7000287.Add(new COprate()
                       {
                           oprate = E_Oprate.DirectPullPosition,
                           arrParas = new string[5] { "4", "38000515", (115.5+X).ToString (CultureInfo.InvariantCulture), "212.5", (178.3+Y).ToString (CultureInfo.InvariantCulture) }

                       });

                    m_GodData7000287.Add(new COprate()
                    {
                        oprate = E_Oprate.SpriteRotation,
                        arrParas = new string[5] { "4", "38000517", "0", "0", "0" }

                    });

                    // The player is turned to -171, and the companions to 0 and -138.36, before
                    // the dialogue.
                    m_GodData7000287.Add(new COprate()
                    {
                        oprate = E_Oprate.SpriteRotation,
                        arrParas = new string[5] { "1", "1", "0","-171","0"}

                    });

                    m_GodData7000287.Add(new COprate()
                        {
                            oprate = E_Oprate.SpriteRotation,
                            arrParas = new string[5] { "4", "38000515", "0", "-138.36", "0"}

                        });
                    m_GodData7000287.Add(new COprate()
                        {
                            oprate = E_Oprate.Add2DSoundEffect,
                            arrParas = new string[3] { "4", "38000517",  "91901249" }

                        });
                    m_GodData7000287.Add(new COprate()
                    {
                        oprate = E_Oprate.Talk,
                        arrParas = new string[4] { "2", "38000517", CTools.GetTextByStrID(90001350), "4" }

                    });
                    m_GodData7000287.Add(new COprate()
                                              {
                                                  oprate = E_Oprate.Add2DSoundEffect,
                                                  arrParas = new string[3] { "4", "38000515", "91900479" }

                                              });
                    m_GodData7000287.Add(new COprate()
                    {
                        oprate = E_Oprate.Talk,
                        arrParas = new string[4] { "2", "38000515", CTools.GetTextByStrID(90001351), "2" }

                    });

                    // 37005234 gets state value "3" between two lines of dialogue.
                    m_GodData7000287.Add(new COprate()
                    {
                        oprate = E_Oprate.OrganSwitch,
                        arrParas = new string[3] { "37005234", "3","1" }

                    });
                    m_GodData7000287.Add(new COprate()
                    {
                        oprate = E_Oprate.Add2DSoundEffect,
                        arrParas = new string[3] { "4","38000517", "91900735" }

                    });



                    m_GodData7000287.Add(new COprate()
                    {
                        oprate = E_Oprate.Talk,
                        arrParas = new string[4] { "2","38000517", CTools.GetTextByStrID(90001352), "2" }

                    });

                    m_GodData7000287.Add(new COprate()
                        {
                            oprate = E_Oprate.CameraAnimationTwo,
                            arrParas = new string[13] { "100.58", "2","163.52","0" ,"0","-13.47","21.5","0" ,"2000","-1","0","2","1"}

                        });
                    m_GodData7000287.Add(new COprate()
                        {
                            oprate = E_Oprate.CameraAnimationTwo,
                            arrParas = new string[13] { "101.12", "2.28" ,"163.68"              
                              ,"0" ,"0","0","-9","1"  ,"4000","-1","0","2","1"}

                        });
                    m_GodData7000287.Add(new COprate()
                               {
                                   oprate = E_Oprate.Delay,
                                   arrParas = new string[1] { "4000" }
                               });
                    m_GodData7000287.Add(new COprate()
                    {
                        oprate = E_Oprate.CameraAnimationTwo,
                        arrParas = new string[13] { "99.71", "4.38","165.97","0" ,"0","15.4","-35.2","0" ,"2000","-1","0","2","1"}

                    });
                    m_GodData7000287.Add(new COprate()
                        {
                            oprate = E_Oprate.Add2DSoundEffect,
                            arrParas = new string[3] { "4","38000517" , "91900887"}

                        });
                    // Type "3" with id 25101 matches the target of the Add3DEffect in
                    // GodData7000286. The awake01, awake02 and awake03 animations on it are queued
                    // in that order within this list.
                    m_GodData7000287.Add(new COprate()
                    {
                        oprate = E_Oprate.SpritePlay,
                        arrParas = new string[3] {"3", "25101" , "awake01"}

                    });
                    // hit is played on 37005233, the mechanism that played work in GodData7000286.
                    m_GodData7000287.Add(new COprate()
                        {
                            oprate = E_Oprate.OrganPlayAnimator,
                            arrParas = new string[2] { "37005233","hit" }
                        });
                    // These two 1000 delays back to back add up to 2000 between the hit animation
                    // and the next sound.
                    m_GodData7000287.Add(new COprate()
                        {
                            oprate = E_Oprate.Delay,
                            arrParas = new string[1] { "1000" }

                        });
                    m_GodData7000287.Add(new COprate()
                        {
                            oprate = E_Oprate.Delay,
                            arrParas = new string[1] { "1000" }

                        });
                    m_GodData7000287.Add(new COprate()
                        {
                            oprate = E_Oprate.Add2DSoundEffect,
                            arrParas = new string[3] { "4", "38000517",  "91900766" }

                        });
                    m_GodData7000287.Add(new COprate()
                        {
                            oprate = E_Oprate.Delay,
                            arrParas = new string[1] { "4000" }
                        });
                    
                    
                  
                    // stand02 is played on 37005233 after the 4000 wait, closing its hit
                    // animation.
                    m_GodData7000287.Add(new COprate()
                        {
                            oprate = E_Oprate.OrganPlayAnimator,
                            arrParas = new string[2] { "37005233","stand02" }
                        });
                    m_GodData7000287.Add(new COprate()
                        {
                            oprate = E_Oprate.CameraAnimationTwo,
                            arrParas = new string[13] { "97.66", "4.85" ,"176.69"              
                              ,"0" ,"0","8.44","-175","0" ,"3000","-1","0","2","1"}

                        });
                    m_GodData7000287.Add(new COprate()
                             {
                                 oprate = E_Oprate.SpritePlay,
                                 arrParas = new string[3] {"3", "25101" , "awake02"}

                             });
                  
                    // This camera entry has the same position and angles as the one before it
                    // except the height, 5.8 instead of 4.85, and it has "1" and "5000" as its
                    // eighth and ninth values.
                    m_GodData7000287.Add(new COprate()
                            {
                                oprate = E_Oprate.CameraAnimationTwo,
                                arrParas = new string[13] { "97.66", "5.8" ,"176.69"              
                              ,"0" ,"0","8.44","-175","1" ,"5000","-1","0","2","1"}

                            });
                    // All three characters are turned to the same -59.13 before the last lines of
                    // dialogue.
                    m_GodData7000287.Add(new COprate()
                        {
                            oprate = E_Oprate.SpriteRotation,
                            arrParas = new string[5] { "4", "38000517", "0", "-59.13", "0" }

                        });
                    m_GodData7000287.Add(new COprate()
                        {
                            oprate = E_Oprate.SpriteRotation,
                            arrParas = new string[5] { "4", "38000515", "0", "-59.13", "0" }

                        });
                    m_GodData7000287.Add(new COprate()
                        {
                            oprate = E_Oprate.SpriteRotation,
                            arrParas = new string[5] { "1", "1", "0","-59.13","0"}

                        });
                    m_GodData7000287.Add(new COprate()
                        {
                            oprate = E_Oprate.Add2DSoundEffect,
                            arrParas = new string[3] { "4", "38000517", "91900620" }

                        });
                    m_GodData7000287.Add(new COprate()
                    {
                        oprate = E_Oprate.Talk,
                        arrParas = new string[4] { "2", "38000517", CTools.GetTextByStrID(90001353), "3" }

                    });

                    m_GodData7000287.Add(new COprate()
                                 {
                                     oprate = E_Oprate.Add2DSoundEffect,
                                     arrParas = new string[3] { "4", "38000515", "91900494" }

                                 });
                    // This Talk has "1" as its last value. The three-target move that follows is
                    // the last character step in this list.
                    m_GodData7000287.Add(new COprate()
                    {
                        oprate = E_Oprate.Talk,
                        arrParas = new string[4] { "2", "38000515", CTools.GetTextByStrID(90001354), "1" }

                    });

                    

                    // This MoveTo moves three targets. Its positions match the DirectPullPosition
                    // entries at the start of GodData7000288, so the next step starts where this
                    // move ends.
                    m_GodData7000287.Add(new COprate()
                        {
                            oprate = E_Oprate.MoveTo,
                            arrParas = new string[13] { "4", "38000517", (105.5 + X).ToString(CultureInfo.InvariantCulture), (155.6 + Y).ToString(CultureInfo.InvariantCulture), "4", "38000515", (112.9 + X).ToString(CultureInfo.InvariantCulture), (156.5 + Y).ToString(CultureInfo.InvariantCulture), "1", "1", (110f + X).ToString(CultureInfo.InvariantCulture), (155.6 + Y).ToString(CultureInfo.InvariantCulture), "" }
                        });
                    // A 2000 wait follows the three-target move before the camera changes.
                    m_GodData7000287.Add(new COprate()
                    {
                        oprate = E_Oprate.Delay,
                        arrParas = new string[1] { "2000" }

                    });
                    m_GodData7000287.Add(new COprate()
                        {
                            oprate = E_Oprate.CameraAnimationTwo,
                            arrParas = new string[13] { "96.87", "5.7" ,"170.69"              
                              ,"0" ,"0","0","0","0" ,"2000","-1","0","2","1"}

                        });
                    // awake03 is the last animation played on 25101 in this list.
                    m_GodData7000287.Add(new COprate()
                        {
                            oprate = E_Oprate.SpritePlay,
                            arrParas = new string[3] {"3", "25101" , "awake03"}

                        });
                    
                    m_GodData7000287.Add(new COprate()
                        {
                            oprate = E_Oprate.CameraAnimationTwo,
                            arrParas = new string[13] { "96.87", "5.1" ,"168.74"              
                              ,"0" ,"0","0","0","1" ,"4500","-1","0","2","1"}

                        });
                    // UI 1004 is opened, held by DelayTwo and closed. The same pattern is used
                    // with 81000001 in GodData7000340.
                    m_GodData7000287.Add(new COprate()
                    {
                        oprate = E_Oprate.OpenUI,
                        arrParas = new string[3]  { "1004", "81000002","0"}

                    });

                    m_GodData7000287.Add(new COprate()
                        {
                            oprate = E_Oprate.DelayTwo,
                            arrParas = new string[1] { "4.5" }

                        });
                    // Closing UI 1004 before the submit leaves it shut when 7000288 is reported.
                    m_GodData7000287.Add(new COprate()
                    {
                        oprate = E_Oprate.CloseUI,
                        arrParas = new string[1] { "1004" }
                    });
                    m_GodData7000287.Add(new COprate()
                             {
                                 oprate = E_Oprate.SubmitTask,
                                 arrParas = new string[1] { "7000288" }

                             });
                }
                return m_GodData7000287;
            }
        }
        List<COprate> m_GodData7000288;
        public List<COprate> GodData7000288
        {
            get
            {
                if (m_GodData7000288 == null)
                {
                    m_GodData7000288 = new List<COprate>();
                 
                    // All camera timing values are 0 here, and the characters are placed and
                    // rotated directly to the end state of the previous step.
                    m_GodData7000288.Add(new COprate()
                        {
                            oprate = E_Oprate.CameraAnimationTwo,
                            arrParas = new string[13] { "96.87", "5.1" ,"168.74"              
                              ,"0" ,"0","0","0","0" ,"0","0","0","2","1"}

                        });
                  

                    // Worked: 105.5 + 104.1 gives about 209.6, and 155.6 + 170.8 gives about
                    // 326.4, the same values as the move at the end of GodData7000287.
                    m_GodData7000288.Add(new COprate()
                    {
                        oprate = E_Oprate.DirectPullPosition,
                        arrParas = new string[5] { "4", "38000517", (105.5+X).ToString (CultureInfo.InvariantCulture),"212.5", (155.6+Y).ToString (CultureInfo.InvariantCulture) }

                    });

                    m_GodData7000288.Add(new COprate()
                      {
                          oprate = E_Oprate.DirectPullPosition,
                          arrParas = new string[5] { "4", "38000515", (112.9+X).ToString (CultureInfo.InvariantCulture), "212.5", (156.5+Y).ToString (CultureInfo.InvariantCulture) }

                      });
                    // (110+X) adds an int to a float, so this sum is computed in float, unlike the
                    // double sums above it.
                    m_GodData7000288.Add(new COprate()
                       {
                           oprate = E_Oprate.DirectPullPosition,
                           arrParas = new string[5] { "1", "1", (110+X).ToString (CultureInfo.InvariantCulture), "212.5", (155.6+Y).ToString (CultureInfo.InvariantCulture) }

                       });
                    // All three rotations are reset to 0, 0, 0 after placement.
                    m_GodData7000288.Add(new COprate()
                    {
                        oprate = E_Oprate.SpriteRotation,
                        arrParas = new string[5] { "4", "38000517", "0", "0", "0" }

                    });

                    m_GodData7000288.Add(new COprate()
                    {
                        oprate = E_Oprate.SpriteRotation,
                        arrParas = new string[5] { "4", "38000515", "0", "0", "0" }

                    });
                    m_GodData7000288.Add(new COprate()
                        {
                            oprate = E_Oprate.SpriteRotation,
                            arrParas = new string[5] { "1", "1", "0", "0", "0" }

                        });
                    // The first sound comes before the Talk, and the second comes after
                    // HideTheSkill.
                    m_GodData7000288.Add(new COprate()
                        {
                            oprate = E_Oprate.Add2DSoundEffect,
                            arrParas = new string[3] { "4", "38000515", "91900796" }

                        });
                    m_GodData7000288.Add(new COprate()
                        {
                            oprate = E_Oprate.Talk,
                            arrParas = new string[4] { "2", "38000515", CTools.GetTextByStrID(90001355), "3" }

                        });
                    // The skill bar is shown again here; the opening step hid it when its list was
                    // first read.
                    m_GodData7000288.Add(new COprate()
                    {
                        oprate = E_Oprate.HideTheSkill,
                        arrParas = new string[1] { "1" }

                    });
                    m_GodData7000288.Add(new COprate()
                        {
                            oprate = E_Oprate.Add2DSoundEffect,
                            arrParas = new string[3] { "4", "38000515", "91900748" }

                        });
                    // The submit of 7000289 is the last entry, after the second sound.
                    m_GodData7000288.Add(new COprate()
                                {
                                    oprate = E_Oprate.SubmitTask,
                                    arrParas = new string[1] { "7000289" }

                                });
                }
                return m_GodData7000288;
            }
        }
        List<COprate> m_GodData7000289;
        public List<COprate> GodData7000289
        {
            get
            {
                if (m_GodData7000289 == null)
                {
                    m_GodData7000289 = new List<COprate>();
                 
                    // The MoveTo is followed by DirectPullPosition to the same x and z. This
                    // places the companions at those points and sets their height to 212.5.
                    m_GodData7000289.Add(new COprate()
                        {
                            oprate = E_Oprate.MoveTo,
                            arrParas = new string[8] { "4", "38000517", "212.9", "315.8", "4", "38000515", "214.8", "315.6" }

                        });
                    // The two DirectPullPosition entries use the same x and z as the MoveTo above,
                    // with the height set to 212.5.
                    m_GodData7000289.Add(new COprate()
                    {
                        oprate = E_Oprate.DirectPullPosition,
                        arrParas = new string[5] { "4", "38000517", "212.9", "212.5", "315.8" }

                    });

                    m_GodData7000289.Add(new COprate()
                    {
                        oprate = E_Oprate.DirectPullPosition,
                        arrParas = new string[5] { "4", "38000515", "214.8", "212.5", "315.6" }

                    });
                    // Both companions are turned to 180 before their animations.
                    m_GodData7000289.Add(new COprate()
                    {
                        oprate = E_Oprate.SpriteRotation,
                        arrParas = new string[5] { "4", "38000517", "0", "180","0" }

                    });

                    m_GodData7000289.Add(new COprate()
                    {
                        oprate = E_Oprate.SpriteRotation,
                        arrParas = new string[5] { "4", "38000515", "0", "180", "0" }

                    });
                    // 38000517 plays knock and 38000515 plays skill_pick. The list ends with these
                    // animations and has no SubmitTask.
                    m_GodData7000289.Add(new COprate()
                        {
                            oprate = E_Oprate.SpritePlay,
                            arrParas = new string[3] { "4", "38000517", "knock" }

                        });
                    m_GodData7000289.Add(new COprate()
                                             {
                                                 oprate = E_Oprate.SpritePlay,
                                                 arrParas = new string[3] { "4", "38000515", "skill_pick" }

                                             });
                  
                }
                return m_GodData7000289;
            }
        }
        //GodData7000009
        List<COprate> m_GodData7000009;
        /// <summary>
        /// The closing step: a movie, a 50000 delay, then UI 1006 is closed and control is switched
        /// back for both companions and the player before the task is submitted.
        /// </summary>
        public List<COprate> GodData7000009
        {
            get
            {
                if (m_GodData7000009 == null)
                {
                    m_GodData7000009 = new List<COprate>();
                    
                     // This PlayMovie passes three values, the id followed by "1","1".
                     // GodData7000112 passes two.
                     m_GodData7000009.Add(new COprate()
                     {
                         oprate = E_Oprate.PlayMovie,
                         arrParas = new string[3] { "91900353" ,"1","1"}

                     }); 
                    
                    // 50000 is the longest Delay in this file, fifty times the 1000 waits used
                    // elsewhere.
                    m_GodData7000009.Add(new COprate()
                    {
                        oprate = E_Oprate.Delay,
                        arrParas = new string[1] { "50000" }

                    });
           
                    // This closes the UI 1006 that the opening list opened and GodData7000342
                    // reopened.
                    m_GodData7000009.Add(new COprate()
                    {
                        oprate = E_Oprate.CloseUI,
                        arrParas = new string[1] { "1006" }
                    }); 
                    
            
                    // ChangeController with "1" is used for both companions and the player; the
                    // opening step used "2" for the same targets.
                    this.m_GodData7000009.Add(new COprate()
                    {
                        oprate = E_Oprate.ChangeController,
                        arrParas = new string[3] { "4", "38000517" ,"1"}
                    }); 
                            // The companions are switched first and the player last, the reverse
                            // of the opening list, which switched the player first.
                            m_GodData7000009.Add(new COprate()
                            {
                                oprate = E_Oprate.ChangeController,
                                arrParas = new string[3] { "4", "38000515","1" }
                            });  
                    m_GodData7000009.Add(new COprate()
                        {
                            oprate = E_Oprate.ChangeController,
                            arrParas = new string[3] { "1", "1", "1"}
                        });
                    // The submit of 7000009 is queued only after all three control changes.
                    m_GodData7000009.Add(new COprate()
                        {
                            oprate = E_Oprate.SubmitTask,
                            arrParas = new string[1] { "7000009" }

                        });
                }
                return m_GodData7000009;
            }
        }
    }
    
  
}
