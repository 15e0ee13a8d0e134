/*
 * Runs a two-player dice duel. Player one rolls with W and player two with the up arrow, each at
 * most once per round, and each roll at once shows its number and the move it maps to. Pressing
 * Space after both have rolled plays the matching animations, resolves damage against the current
 * defender, swaps the attacker and defender roles and clears the labels. The roll values, the
 * rolled flags and the two defender flags are the state passed between these steps. Update also
 * checks every frame whether either health has reached zero and shows the win screen if so.
 */
using UnityEngine;
using TMPro;

public class test : MonoBehaviour
{

    public TMP_Text dice1text;
    public TMP_Text dice2text;
    public TMP_Text combatTypeD1;
    public TMP_Text combatTypeD2;
    public TMP_Text atDefTextP1;
    public TMP_Text atDefTextP2;
    public TMP_Text winText;
    

    public GameObject healthBarP1;
    public GameObject healthBarP2;
    public bool dice1rolled;
    public bool dice2rolled;
    /// <summary>
    /// Exactly one of the two defender flags is true at a time; player two defends first, and the
    /// flags swap after every resolved round.
    /// </summary>
    public bool dice1Defender = false;
    public bool dice2Defender = true;
    /// <summary>
    /// Rolls run from 1 to sides inclusive, while the move tables below only cover the values 1 to
    /// 6.
    /// </summary>
    public int sides;
    int dice1num;
    int dice2num;

    public int p1Hp = 15;
    public int p2Hp = 15;
    public int damage;
    public int maxHP;

    public Animator p1Animator;
    public Animator p2Animator;

    public GameObject winScreen;

    public AudioSource sfxSource;

    void Start()
    {
        dice1Defender = false;
        dice2Defender = true;
        atDefTextP1.text = "Attack";
        atDefTextP2.text = "Defense";
        // Starting health comes from maxHP, so the field initializers of 15 are overwritten here.
        p1Hp = maxHP;
        p2Hp = maxHP;
        damage = 3;
    }

    // Update is called once per frame
    void Update()
    {
        // This check runs every frame, so once either health is at or below zero, the win text is
        // rewritten on each frame.
        if (p2Hp <= 0 || p1Hp <= 0)
        {
            winScreen.SetActive(true);
            // Player two wins only with strictly more health, so a tie, for example both at 0,
            // goes to player one.
            if (p2Hp > p1Hp) { winText.text = "Player 2 won"; }
            else { winText.text = "Player 1 won"; }
        }


        // The rolled flag limits each player to one roll per round until FinishRound clears it.
        if (Input.GetKeyDown(KeyCode.W) && dice1rolled == false)
        {
            // Range with int arguments excludes the maximum, hence sides + 1; with 6 sides this
            // yields 1 to 6.
            dice1num = UnityEngine.Random.Range(1, sides + 1);
            dice1text.text = dice1num.ToString();
            dice1rolled = true;
            // DoAction refreshes the label of every player who has already rolled, so the other
            // player's label may be rewritten as well.
            DoAction();
        }

        if (Input.GetKeyDown(KeyCode.UpArrow) && dice2rolled == false)
        {
            dice2num = UnityEngine.Random.Range(1, sides + 1);
            dice2text.text = dice2num.ToString();
            dice2rolled = true;
            DoAction();
        }

        // Called every frame; it does nothing unless Space is pressed in this frame after both
        // players have rolled.
        FinishRound();
    }

    public void FinishRound()
    {
        if (Input.GetKeyDown(KeyCode.Space) && dice1rolled && dice2rolled)
        {
            //doe hier animaties
            switch (dice1num)
            {
                // Rolls map in pairs to a height band: 1 or 2 is attack high or block, 3 or 4 is
                // medium or dodge, and 5 or 6 is low or jump, matching the labels set in DoAction.
                case 1 or 2:
                    if (dice1Defender) p1Animator.SetTrigger("Block");
                    else p1Animator.SetTrigger("AttackHigh");
                    break;
                case 3 or 4:
                    if (dice1Defender) p1Animator.SetTrigger("Dodge");
                    else p1Animator.SetTrigger("AttackMedium");
                    break;
                case 5 or 6:
                    if (dice1Defender) p1Animator.SetTrigger("Jump");
                    else p1Animator.SetTrigger("AttackLow");
                    break;
            }

            switch (dice2num)
            {
                case 1 or 2:
                    if (dice2Defender) p2Animator.SetTrigger("Block");
                    else p2Animator.SetTrigger("AttackHigh");
                    break;
                case 3 or 4:
                    if (dice2Defender) p2Animator.SetTrigger("Dodge");
                    else p2Animator.SetTrigger("AttackMedium");
                    break;
                case 5 or 6:
                    if (dice2Defender) p2Animator.SetTrigger("Jump");
                    else p2Animator.SetTrigger("AttackLow");
                    break;
            }

            // Damage is resolved before the roles swap, because DealDamage reads the defender
            // flags to decide who can be hit.
            DealDamage();

            dice1rolled = false;
            dice2rolled = false;

            // The else-if makes exactly one swap happen; two separate ifs would swap the roles and
            // then swap them straight back.
            if (dice1Defender)
            {
                dice1Defender = false;
                dice2Defender = true;
                atDefTextP1.text = "Attack";
                atDefTextP2.text = "Defense";
            }
            else if (dice2Defender)
            {
                dice2Defender = false;
                dice1Defender = true;
                atDefTextP1.text = "Defense";
                atDefTextP2.text = "Attack";
            }

            ResetText();
        }
    }
    /// <summary>
    /// Puts the placeholder X back in the roll and move labels for the next round; the attack and
    /// defense labels are set by the swap instead.
    /// </summary>
    private void ResetText()
    {
        dice1text.text = "X";
        dice2text.text = "X";
        combatTypeD1.text = "X";
        combatTypeD2.text = "X";
    }

    private void PlaySound(string clipName)
    {
        AudioClip clip = Resources.Load("Audio/" + clipName) as AudioClip;
        sfxSource.PlayOneShot(clip);
    }

    /// <summary>
    /// gives damage to the one who isn't blocking
    /// </summary>
    private void DealDamage()
    {
        // An attack is blocked whenever both rolls fall in the same band, 1 to 2, 3 to 4 or 5 to
        // 6; the blocked branches differ only in the sound they play.
        if (dice2Defender)//player 2 defends
        {
            if (dice1num == 1 && dice2num == 1 || dice1num == 1 && dice2num == 2)
            {
                print("blocked");
                PlaySound("Parry01");
                return;
            }
            else if (dice1num == 2 && dice2num == 1 || dice1num == 2 && dice2num == 2)
            {
                print("blocked");
                PlaySound("Parry02");
                return;
            }
            else if (dice1num == 3 && dice2num == 3 || dice1num == 3 && dice2num == 4)
            {
                print("blocked");
                PlaySound("Axe_Miss01");
                return;
            }
            else if (dice1num == 4 && dice2num == 3 || dice1num == 4 && dice2num == 4)
            {
                print("blocked");
                PlaySound("Axe_Miss02");
                return;
            }
            else if (dice1num == 5 && dice2num == 5 || dice1num == 5 && dice2num == 6)
            {
                print("blocked");
                PlaySound("Axe_Miss03");
                return;
            }
            else if (dice1num == 6 && dice2num == 5 || dice1num == 6 && dice2num == 6)
            {
                print("blocked");
                PlaySound("Axe_Miss01");
                return;
            }
            else
            {
                // Example: the attacker rolls 2 and the defender rolls 5, so the bands differ;
                // with damage 3 and maxHP 15, player two drops from 15 to 12.
                p2Hp -= damage;
                // Health is mapped against maxHP; with 15 max and 3 damage, 12 health gives a bar
                // scale of 0.8. Below 0 it clamps to 0.
                float curHP = Mathf.InverseLerp(0, maxHP, p2Hp);
                // Only the X scale changes, so the bar shrinks in width while its height and depth
                // stay at 1.
                healthBarP2.transform.localScale = new Vector3(curHP, 1, 1);
                print("hit");
                PlaySound("Axe_Hit01");
                return;
            }
        }
        else if (dice1Defender)
        {
            if (dice2num == 1 && dice1num == 1 || dice2num == 1 && dice1num == 2)
            {
                print("blocked");
                PlaySound("Parry01");
                return;
            }
            else if (dice2num == 2 && dice1num == 1 || dice2num == 2 && dice1num == 2)
            {
                print("blocked");
                PlaySound("Parry03");
                return;
            }
            else if (dice2num == 3 && dice1num == 3 || dice2num == 3 && dice1num == 4)
            {
                print("blocked");
                PlaySound("Axe_Miss01");
                return;
            }
            else if (dice2num == 4 && dice1num == 3 || dice2num == 4 && dice1num == 4)
            {
                print("blocked");
                PlaySound("Axe_Miss02");
                return;
            }
            else if (dice2num == 5 && dice1num == 5 || dice2num == 5 && dice1num == 6)
            {
                print("blocked");
                PlaySound("Axe_Miss03");
                return;
            }
            else if (dice2num == 6 && dice1num == 5 || dice2num == 6 && dice1num == 6)
            {
                print("blocked");
                PlaySound("Axe_Miss03");
                return;
            }
            else
            {
                // Health is not clamped here and can go below zero, which still counts as a loss
                // in Update's check.
                p1Hp -= damage;
                float curHP = Mathf.InverseLerp(0, maxHP, p1Hp);
                healthBarP1.transform.localScale = new Vector3(curHP, 1, 1);
                print("hit");
                PlaySound("Axe_Hit02");
                return;
            }
        }

    }

    /// <summary>
    /// Sets each rolled player's move label from the band of the roll and that player's current
    /// role, while a player who has not rolled keeps the current label.
    /// </summary>
    private void DoAction()
    {
        if (dice1rolled == true)
        {
            switch (dice1num)
            {
                case 1 or 2:
                    if (dice1Defender == true) combatTypeD1.text = "block";
                    else combatTypeD1.text = "attack high";
                    break;
                case 3 or 4:
                    if (dice1Defender == true) combatTypeD1.text = "dodge";
                    else combatTypeD1.text = "attack medium";
                    break;
                case 5 or 6:
                    if (dice1Defender == true) combatTypeD1.text = "jump";
                    else combatTypeD1.text = "attack low";
                    break;
            }

        }
        if (dice2rolled == true)
        {
            switch (dice2num)
            {
                case 1 or 2:
                    if (dice2Defender == true) combatTypeD2.text = "block";
                    else combatTypeD2.text = "attack high";
                    break;
                case 3 or 4:
                    if (dice2Defender == true) combatTypeD2.text = "dodge";
                    else combatTypeD2.text = "attack medium";
                    break;
                case 5 or 6:
                    if (dice2Defender == true) combatTypeD2.text = "jump";
                    else combatTypeD2.text = "attack low";
                    break;
            }
        }
    }
}
