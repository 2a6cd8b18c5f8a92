/*
 * Enums shared by the text animation code: loop modes, which letters to animate, grouping by
 * letter, word or line, letter playback state, layout axis, how values progress, and whether
 * timing follows game or real time.
 */
using System;

public enum TextAnimLoopType
{
    NONE,
    LOOP,
    LOOP_REVERSE
}

public enum ACTION_TYPE
{
    ANIM_SEQUENCE,
    BREAK
}

public enum LOOP_TYPE
{
    LOOP,
    LOOP_REVERSE
}

public enum LoopType
{
    loop,
    pingPong
}

public enum ValueProgression
{
    Constant,
    Random,
    Eased
}


public enum LETTERS_TO_ANIMATE
{
    ALL_LETTERS,
    FIRST_LETTER,
    FIRST_LETTER_WORDS,
    FIRST_LETTER_LINES,
    LAST_LETTER,
    LAST_LETTER_WORDS,
    LAST_LETTER_LINES,

    CUSTOM
}

public enum AnimationOptions
{
    Static,
    Animated
}

public enum LETTER_ANIMATION_STATE
{
    PLAYING,
    STOPPED,
    WAITING
}

public enum TextDisplayAxis
{
    HORIZONTAL,
    VERTICAL

}

public enum AnimatePerOptions
{
    LETTER,
    WORD,
    LINE
}

public enum AnimationTime
{
    GAME_TIME,
    REAL_TIME
}
