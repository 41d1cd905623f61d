#!/usr/bin/env bash
# Stand-in for the Windows default printer: a CUPS queue "PDF" on Debian's cups-pdf, set as the
# default printer. Each printed job lands as a PDF in its owner's ~/PDF (root: /root/PDF).
set -euo pipefail
pgrep -x cupsd >/dev/null || cupsd
for i in $(seq 50); do lpstat -r >/dev/null 2>&1 && break; sleep 0.1; done
lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF
