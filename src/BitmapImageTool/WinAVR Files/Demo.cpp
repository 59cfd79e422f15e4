// Demo.cpp: the template of Make Example Project. The program copies this folder into the
// chosen project folder and writes this file there with the image arrays in place of the
// data marker and the drawing calls in place of the code marker. vfd is the display module
// object of the GU-7000 code library that the project folder is made in.
#include <stdint.h>

//XXX PASTE IMAGE DATA HERE XXX

int main() {
//XXX PASTE IMAGE CODE HERE XXX
    for (;;) {
    }
}
